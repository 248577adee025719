using System;
using System.Diagnostics;
using Xunit;

namespace Proofs.Tests
{
    /// <summary>
    /// 011's menu through ClienteDLL, on a stand-in with a fresh database for every test.
    /// </summary>
    [Collection("SqlServerStub")]
    public class GestionClientesTests : IDisposable
    {
        const string DosClientes = "3\nAna\nana@mail.com\n15/10/1990\n\n3\nLuis\nluis@mail.com\n21/12/1985\n\n";
        readonly Process servidor = Programa.IniciarServidor();

        public void Dispose() => Programa.Parar(servidor);

        static string Gestion(string entrada) => Programa.Ejecutar("011_GestionClientes", DosClientes + entrada + "0\n", "es_ES.UTF-8");

        /// <summary>
        /// IndexOf takes the first occurrence, unlike the EntityFrameworkTests helper; applying it
        /// twice, as in InsertarYListar, skips both insert confirmations.
        /// </summary>
        static string Despues(string salida, string marca) => salida.Substring(salida.IndexOf(marca) + marca.Length);

        [Fact]
        public void InsertarYListar()
        {
            string salida = Gestion("1\n\n");
            Assert.Equal(2, salida.Split("Cliente insertado correctamente").Length - 1);
            string lista = Despues(Despues(salida, "Cliente insertado correctamente"), "Cliente insertado correctamente");
            Assert.Contains("ID: 1\n          NOMBRE: Ana\n           EMAIL: ana@mail.com\nFECHA NACIMIENTO: 15/10/1990", lista);
            Assert.Contains("ID: 2\n          NOMBRE: Luis\n           EMAIL: luis@mail.com\nFECHA NACIMIENTO: 21/12/1985", lista);
        }

        [Fact]
        public void VerUnCliente()
        {
            string ficha = Despues(Gestion("5\n2\n\n"), ":ID: ");
            Assert.Contains("ID: 2\n          NOMBRE: Luis\n           EMAIL: luis@mail.com", ficha);
            Assert.DoesNotContain("Ana", ficha);
        }

        [Fact]
        public void ModificarGuardaLosValoresNuevos()
        {
            string salida = Gestion("2\n1\nAna Mari\nanamari@mail.com\n16/11/1991\n\n1\n\n");
            const string ficha = "ID: 1\n          NOMBRE: Ana Mari\n           EMAIL: anamari@mail.com\nFECHA NACIMIENTO: 16/11/1991";
            string despues = Despues(salida, "Cliente Modificado correctamente");
            // The changed record must appear right after the confirmation, on a new line and
            // indented, and again in the listing that follows the next menu.
            Assert.StartsWith("\n              " + ficha, despues);
            Assert.Contains(ficha, Despues(despues, "0. SALIR"));
            Assert.DoesNotContain("NOMBRE: Ana\n", despues);
        }

        [Fact]
        public void EliminarQuitaSoloEseCliente()
        {
            string lista = Despues(Gestion("4\n1\n\n"), ":ID: ");
            // Only the text up to the deletion message is kept, so the check covers what the
            // program lists before that message.
            lista = lista.Substring(0, lista.IndexOf("El cliente ha sufrido un 'accidente'"));
            Assert.DoesNotContain("ID: 1\n", lista);
            Assert.Contains("ID: 2\n          NOMBRE: Luis", lista);
        }

        [Fact]
        public void OpcionDesconocidaRedibujaElMenu()
        {
            string salida = Programa.Ejecutar("011_GestionClientes", "7\n0\n", "es_ES.UTF-8");
            // An unknown option must redraw the menu, so the title appears twice before 0 ends the
            // program.
            Assert.Equal(2, salida.Split("MENU PRINCIPAL").Length - 1);
        }
    }
}
