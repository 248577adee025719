using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace ClienteEFDLL
{
    public class EFCliente
    {
        /// <summary>
        /// One context serves every call on this instance, so entities returned stay tracked and
        /// later SaveChanges calls persist changes made to them.
        /// </summary>
        private BDClienteEntities contexto = new BDClienteEntities();

        public List<Cliente> ListarClientes()
        {
            return contexto.Clientes.ToList();
        }

        public void InsertarCliente(Cliente c)
        {
            contexto.Clientes.Add(c);
            contexto.SaveChanges();
        }

        /**
         * Recupera un cliente a partir de su id
         * @param idCliente Id del cliente a recuperar
         * @return Cliente con el id introducido o null si no existe el cliente
         */
        public Cliente RecuperarCliente(int idCliente)
        {
            // SingleOrDefault throws if more than one row shares the id.
            return contexto.Clientes.Where(x => x.Id == idCliente).SingleOrDefault();
        }

        public void ModificarCliente(Cliente cl)
        {
            // Only name, e-mail and birth date are copied; no other field of cl reaches the
            // database. An id that does not exist changes nothing.
            Cliente cliente = RecuperarCliente(cl.Id);
            if (cliente == null)
            {
                return;
            }

            cliente.Nombre = cl.Nombre;
            cliente.Email = cl.Email;
            cliente.FechaNacimiento = cl.FechaNacimiento;

            contexto.SaveChanges();
        }

        public void EliminarCliente(int idCliente)
        {
            // Deleting an id that does not exist removes nothing and raises nothing.
            Cliente cliente = RecuperarCliente(idCliente);
            if (cliente == null)
            {
                return;
            }
            contexto.Clientes.Remove(cliente);
            contexto.SaveChanges();
        }
    }

    public class BDClienteEntities : DbContext
    {
        public BDClienteEntities()
            : base("name=BDClienteEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Entity Framework calls this only when a model is built from classes; throwing here
            // ensures the mapping always comes from the existing database model named in the
            // connection string.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<Cliente> Clientes { get; set; }
    }

}
