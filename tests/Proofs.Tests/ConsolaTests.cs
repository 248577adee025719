/*
 * Runs each console exercise through Programa.Ejecutar with its keyboard input scripted on
 * standard input, then looks for expected text in the output, mostly as whole lines split by
 * Lineas. The trailing newline in most inputs answers the program's final key press.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Proofs.Tests
{
    public class ConsolaTests
    {
        /// <summary>
        /// Splitting on '\n' and trimming '\r' and trailing spaces lets Assert.Contains match whole
        /// lines whatever line ending or padding the program prints.
        /// </summary>
        static string[] Lineas(string salida) => salida.Split('\n').Select(l => l.TrimEnd('\r', ' ')).ToArray();

        [Fact]
        public void Libro_MuestraAmbosYElMasLargo()
        {
            string salida = Programa.Ejecutar("001_Ariketa06Libro", "\n");
            Assert.Contains("Título: El Quijote", salida);
            Assert.Contains("Título: Lazarillo", salida);
            Assert.Contains("El Quijote es el mas largo de los dos", salida);
        }

        [Fact]
        public void Electrodomestico_IncrementosYTotalesPorTipo()
        {
            var lineas = Lineas(Programa.Ejecutar("004_Ejercicio04Electrodomestico", "\n"));
            // 150, consumo C (+60) and 45 kg (+50).
            Assert.Contains("Por Consumo +60 : 210", lineas);
            Assert.Contains("Por Peso +50 : 260", lineas);
            Assert.Contains("Por Carga +50 : 170", lineas);
            Assert.Contains("Por Resolucion +209.7 : 1048.7", lineas);
            Assert.Contains("Total tipo Electrodomestico: 1490", lineas);
            Assert.Contains("Total tipo Lavadora: 1120", lineas);
            Assert.Contains("Total tipo Television: 2356.7", lineas);
            Assert.Contains("Total Final: 4966.7", lineas);
        }

        [Theory]
        [InlineData("1", "Urtarrila")]
        [InlineData("12", "Abendua")]
        [InlineData("13", "Introduce un mes valido")]
        [InlineData("abc", "Introduce un mes valido")]
        public void Switch_NombreDelMes(string mes, string esperado)
        {
            // The answer is expected on the second printed line; both an out-of-range number and
            // non-numeric text must give the same invalid-month message.
            Assert.Equal(esperado, Lineas(Programa.Ejecutar("005_Ejercicio002Switch", mes + "\n\n"))[1]);
        }

        /// <summary>
        /// The second case asks for 0 passwords of length 4 and expects 1 password of 8 characters,
        /// so the program is expected to replace those inputs.
        /// </summary>
        [Theory]
        [InlineData("3", "12", 3, 12)]
        [InlineData("0", "4", 1, 8)]
        public void Password_CantidadLongitudYFuerza(string numero, string longitud, int cantidad, int caracteres)
        {
            var lineas = Lineas(Programa.Ejecutar("006_Ejercicio04password", numero + "\n" + longitud + "\n\n"));
            var passwords = lineas.SkipWhile(l => l != "Generando contraseñas...").Skip(1).Where(l => l != "").ToArray();
            Assert.Equal(cantidad, passwords.Length);
            foreach (string linea in passwords)
            {
                int espacio = linea.LastIndexOf(' ');
                string password = linea.Substring(0, espacio);
                Assert.Equal(caracteres, password.Length);
                // Recomputes the strength rule, at least 2 uppercase, 1 lowercase and 5 digits,
                // and compares its True or False with the word the program printed after the last
                // space.
                bool fuerte = password.Count(char.IsUpper) >= 2 && password.Count(char.IsLower) >= 1 && password.Count(char.IsNumber) >= 5;
                Assert.Equal(fuerte.ToString(), linea.Substring(espacio + 1));
            }
        }

        [Fact]
        public void PideNombres_ListaHastaCero()
        {
            string salida = Programa.Ejecutar("008_PideNombres", "Ana\nLuis\nMiren\n0\n\n");
            // Only the text after the last 'Nombre: ' prompt, the one answered with 0, is checked,
            // so the names echoed while typing are left out.
            var lineas = Lineas(salida.Substring(salida.LastIndexOf("Nombre: ") + "Nombre: ".Length));
            Assert.Equal(new[] { "Ana", "Luis", "Miren" }, lineas.Where(l => l != "").ToArray());
        }

        [Fact]
        public void NumeroPrimos_DeDosANoventaYSiete()
        {
            // Skip(1) drops the first output line, which comes before the numbers.
            var numeros = Lineas(Programa.Ejecutar("009_NumeroPrimos", "\n")).Skip(1).Where(l => l != "").Select(int.Parse);
            // Range(2, 99) gives 2 to 100, and each n is tried against every divisor from 2 to n -
            // 1; for n = 2 that range is empty, so 2 counts as prime, and the last prime found is
            // 97.
            var primos = Enumerable.Range(2, 99).Where(n => Enumerable.Range(2, n - 2).All(d => n % d != 0));
            Assert.Equal(primos, numeros);
        }

        [Fact]
        public void Cuenta_IngresoYRetiradaPorEncimaDelSaldo()
        {
            var lineas = Lineas(Programa.Ejecutar("010_MiCuentaProg", "\n"));
            Assert.Contains("La cantidad de Titular Uno ahora es 11000.02", lineas);
            Assert.Contains("La cantidad de Titular Dos ahora es 0", lineas);
        }

        [Fact]
        public void Calculadora_OperacionesEnEspanol()
        {
            string salida = Programa.Ejecutar("012_MiCalculadora", "1\n3.5\n2,25\n4\n7\n2\n9\n5\n\n", "es_ES.UTF-8");
            // The es_ES locale makes results print with a decimal comma, as in 5,75 and 3,5.
            Assert.Contains("El resultado es de la suma es: 5,75", salida);
            Assert.Contains("El resultado es de la división es: 3,5", salida);
            Assert.Contains("Opción incorrecta", salida);
            Assert.Contains("Ha sido un placer, hasta pronto", salida);
        }

        [Fact]
        public void Personita_CreceEnvejeceYRespira()
        {
            var lineas = Lineas(Programa.Ejecutar("013_Personita", "\n"));
            // The first nine lines must match exactly and in this order.
            Assert.Equal(new[] { "Lucia", "1.77", "0", "True", "Creciendo 0.03 cm", "1.8", "1", "Respirando 2cm3 de aire", "8" },
                lineas.Take(9).ToArray());
        }
    }
}
