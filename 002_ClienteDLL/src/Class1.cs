/*
 * Reads and writes customer records in a SQL Server CLIENTE table, and shows or collects them at
 * the console. Cliente holds one record's values, and ClienteRepository maps them to and from
 * table rows. Each repository method opens a new connection into the shared con field and runs a
 * single command. It copies any result rows into Cliente objects by column position, then closes
 * the connection before returning.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ClienteDLL
{
    public class Cliente
    {
        public int IdCliente { get; set; }
        public string Nombre { get; set; }
        public string Email { get; set; }
        public DateTime FechaNacimiento { get; set; }

        public Cliente(int idCliente, string nombre, string email, DateTime fechaNacimiento)
        {
            this.IdCliente = idCliente;
            this.Nombre = nombre;
            this.Email = email;
            this.FechaNacimiento = fechaNacimiento;
        }

        public Cliente() { }

        public void MostrarCliente()
        {
            Console.WriteLine("              ID: " + IdCliente);
            Console.WriteLine("          NOMBRE: " + Nombre);
            Console.WriteLine("           EMAIL: " + Email);
            Console.WriteLine("FECHA NACIMIENTO: " + FechaNacimiento);
            Console.WriteLine("---------------------------------------------------");
        }

        /// <summary>
        /// Fills every field except IdCliente from console input. DateTime.Parse reads the date in
        /// the current culture and throws FormatException if the text cannot be parsed.
        /// </summary>
        public void PedirDatos()
        {
            Console.Write("Nombre: ");
            Nombre = Console.ReadLine();
            Console.Write("Email: ");
            Email = Console.ReadLine();
            Console.Write("Fecha de nacimiento: ");
            FechaNacimiento = DateTime.Parse(Console.ReadLine());
        }
    }

    public class ClienteRepository
    {
        /// <summary>
        /// Holds the connection for one method call only. AbrirConexion replaces it, so it must run
        /// before any SqlCommand is built on it.
        /// </summary>
        SqlConnection con;

        private void AbrirConexion()
        {
            // The connection string is the setting named BDCliente in the running program's
            // configuration (its App.config).
            con = new SqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["BDCliente"].ConnectionString);
            con.Open();
        }

        private void CerrarConexion()
        {
            con.Close();
        }

        public List<Cliente> ListarClientes()
        {
            List<Cliente> lista = new List<Cliente>();
            AbrirConexion();
            string sql = "SELECT ID, NOMBRE, EMAIL, FECHANACIMIENTO FROM CLIENTE";
            SqlCommand comando = new SqlCommand(sql, con);
            // The reader indexes below follow the SELECT column order: 0 is ID, 1 is NOMBRE, 2 is
            // EMAIL and 3 is FECHANACIMIENTO.
            SqlDataReader reader = comando.ExecuteReader();
            while (reader.Read())
            {
                Cliente cliente = new Cliente();
                // The direct casts need a non-NULL int in ID and a non-NULL datetime in
                // FECHANACIMIENTO. A DBNull value there throws InvalidCastException.
                cliente.IdCliente = (int)reader[0];
                cliente.Nombre = reader[1].ToString();
                cliente.Email = reader[2].ToString();
                cliente.FechaNacimiento = (DateTime)reader[3];
                lista.Add(cliente);
            }
            CerrarConexion();
            return lista;
        }

        public void InsertarCliente(Cliente cliente)
        {
            AbrirConexion();
            // The command does not send IdCliente, so any value set on the Cliente passed in is
            // ignored.
            string sql = "INSERT INTO CLIENTE (Nombre, Email, FechaNacimiento) VALUES (@nombre, @email, @fechanacimiento)";
            SqlCommand comando = new SqlCommand(sql, con);
            comando.Parameters.AddWithValue("@nombre", cliente.Nombre);
            comando.Parameters.AddWithValue("@email", cliente.Email);
            comando.Parameters.AddWithValue("@fechanacimiento", cliente.FechaNacimiento);
            comando.ExecuteNonQuery();
            CerrarConexion();
        }

        public Cliente RecuperarCliente(int idCliente)
        {
            AbrirConexion();
            string sql = "SELECT ID, NOMBRE, EMAIL, FECHANACIMIENTO FROM CLIENTE WHERE ID= @idcliente";
            SqlCommand comando = new SqlCommand(sql, con);
            comando.Parameters.AddWithValue("@idcliente", idCliente);
            SqlDataReader reader = comando.ExecuteReader();
            // If no row matches, this object is returned unchanged: IdCliente is 0, Nombre and
            // Email are null, and FechaNacimiento is DateTime.MinValue.
            Cliente cliente = new Cliente();
            // If more than one row shared the ID, each later row would overwrite the fields, so
            // the last row read wins.
            while (reader.Read())
            {
                cliente.IdCliente = (int)reader[0];
                cliente.Nombre = reader[1].ToString();
                cliente.Email = reader[2].ToString();
                cliente.FechaNacimiento = (DateTime)reader[3];
            }
            CerrarConexion();
            return cliente;
        }

        public void EliminarCliente(int idCliente)
        {
            AbrirConexion();
            string sql = "DELETE FROM CLIENTE WHERE ID = @idcliente";
            SqlCommand comando = new SqlCommand(sql, con);
            comando.Parameters.AddWithValue("@idcliente", idCliente);
            // A missing ID matches no rows, and the call still returns without error.
            comando.ExecuteNonQuery();
            CerrarConexion();
        }

        public void ModificarCliente(Cliente cliente)
        {
            AbrirConexion();
            // IdCliente is only used to choose the row to change. The other three columns are
            // overwritten with the object's current values.
            string sql = "UPDATE CLIENTE SET Nombre=@nombre, Email=@email, FechaNacimiento=@fechanacimiento WHERE Id=@id";
            SqlCommand comando = new SqlCommand(sql, con);
            comando.Parameters.AddWithValue("@nombre", cliente.Nombre);
            comando.Parameters.AddWithValue("@email", cliente.Email);
            comando.Parameters.AddWithValue("@fechanacimiento", cliente.FechaNacimiento);
            comando.Parameters.AddWithValue("@id", cliente.IdCliente);
            comando.ExecuteNonQuery();
            CerrarConexion();
        }
    }
}
