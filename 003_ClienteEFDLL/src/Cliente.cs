using System;

namespace ClienteEFDLL
{
    /// <summary>
    /// Entity of the database-first model that BDClienteEntities serves, one row of the Cliente table.
    /// </summary>
    public class Cliente
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public string Email { get; set; }
        public DateTime? FechaNacimiento { get; set; }
    }
}
