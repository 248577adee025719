using System;
using System.Diagnostics;
using Xunit;

namespace Proofs.Tests
{
    /// <summary>
    /// 007's menu through EFCliente and the Entity Framework model, on a stand-in with a fresh database for every test.
    /// </summary>
    [Collection("SqlServerStub")]
    public class EntityFrameworkTests : IDisposable
    {
        /// <summary>
        /// Option 3 with name, email and a dd/MM/yyyy date, then a blank line for the pause; on the
        /// empty database Ana gets Id 1 and Luis Id 2.
        /// </summary>
        const string DosClientes = "3\nAna\nana@mail.com\n15/10/1990\n\n3\nLuis\nluis@mail.com\n21/12/1985\n\n";
        const string Ana = "Id: 1 - Ana - ana@mail.com - 15/10/1990 0:00:00";
        const string Luis = "Id: 2 - Luis - luis@mail.com - 21/12/1985 0:00:00";
        readonly Process servidor = Programa.IniciarServidor();

        public void Dispose() => Programa.Parar(servidor);

        static string Menu(string entrada) => Programa.Ejecutar("007_EjercicioEntityFramework", DosClientes + entrada + "0\n\n", "es_ES.UTF-8");

        /// <summary>
        /// The last occurrence of the marker is used, so only the output of the final step is
        /// checked.
        /// </summary>
        static string Despues(string salida, string marca) => salida.Substring(salida.LastIndexOf(marca) + marca.Length);

        [Fact]
        public void InsertarYListar()
        {
            string salida = Menu("1\n\n");
            // Splitting on the message gives one more piece than it has occurrences, so 2 means
            // both inserts were confirmed.
            Assert.Equal(2, salida.Split("Cliente creado correctamente").Length - 1);
            string lista = Despues(salida, "Cliente creado correctamente");
            Assert.Contains(Ana, lista);
            Assert.Contains(Luis, lista);
        }

        [Fact]
        public void VerUnCliente()
        {
            string ficha = Despues(Menu("5\n2\n\n"), "Introduce el id del cliente:");
            Assert.Contains(Luis, ficha);
            Assert.DoesNotContain("Ana", ficha);
        }

        [Fact]
        public void ModificarGuardaLosValoresNuevos()
        {
            string lista = Despues(Menu("2\n1\nAna Mari\nanamari@mail.com\n16/11/1991\n\n1\n\n"), "Introduce la fecha de nacimiento del cliente:");
            Assert.Contains("Id: 1 - Ana Mari - anamari@mail.com - 16/11/1991 0:00:00", lista);
            Assert.DoesNotContain(Ana, lista);
            Assert.Contains(Luis, lista);
        }

        [Fact]
        public void EliminarQuitaSoloEseCliente()
        {
            string lista = Despues(Menu("4\n1\n\n1\n\n"), "El cliente ya no se encuentra entre nosotros");
            Assert.DoesNotContain("Id: 1 ", lista);
            Assert.Contains(Luis, lista);
        }

        [Fact]
        public void OpcionDesconocida()
        {
            string salida = Programa.Ejecutar("007_EjercicioEntityFramework", "7\n\n0\n\n", "es_ES.UTF-8");
            Assert.Contains("0. SALIR\nOpción incorrecta. Pulsa una tecla para finalizar\nSelecciona una opción:", salida);
        }
    }
}
