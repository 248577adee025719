/*
 * Generates random passwords drawn from a fixed 70-character set of letters, digits and symbols,
 * and judges whether a password is strong. Each constructor sets Longitud first and then calls
 * generarPassword, which reads Longitud to know how many characters to pick. Each character index
 * comes from siguienteAleatorio, which uses a cryptographic generator with rejection sampling so
 * that every character is equally likely.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Ejercicio_04_password
{
    class Password
    {
        public int Longitud { get; set; }
        public string Contrasenya { get; set; }
    //constructors:
        public Password()
        {
            Longitud = 8;
            Contrasenya = generarPassword();
        }

        /// <summary>
        /// Longitud must be assigned before generarPassword runs; zero or a negative value yields
        /// an empty password.
        /// </summary>
        public Password (int longitud)
        {
            Longitud = longitud;
            Contrasenya = generarPassword();
        }
        
        /// <summary>
        /// Symbols are not counted. For example, "AB1c2345" has 2 uppercase, 1 lowercase and 5
        /// digits, so it is strong.
        /// </summary>
        public bool esFuerte()
        {
            bool resultado = false;
            int mayusculas = 0, minusculas = 0, numeros = 0;
            for (int i = 0; i < Contrasenya.Length; i++)
            {
                if (Char.IsUpper(Contrasenya[i]))
                    mayusculas++;
                if (Char.IsLower(Contrasenya[i]))
                    minusculas++;
                if (Char.IsNumber(Contrasenya[i]))
                    numeros++;
            }
            if (mayusculas >= 2 && minusculas >= 1 && numeros >= 5)
            {
                resultado = true;
            }
            return resultado;
        }

        private string generarPassword() // contraseña aleatoria 
        {
            string chars_validos = "$%#@!*abcdefghijklmnopqrstuvwxyz1234567890?ABCDEFGHIJKLMNOPQRSTUVWXYZ&";
            System.Threading.Thread.Sleep(16);
            string new_password = "";
            using (RandomNumberGenerator aleatorio = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < Longitud; i++)
                {
                    int numero_aleatorio = siguienteAleatorio(aleatorio, chars_validos.Length);
                    char caracter = chars_validos[numero_aleatorio];
                    new_password = new_password + caracter;
                }
            }
            return new_password;
        }

        private static int siguienteAleatorio(RandomNumberGenerator aleatorio, int maximo) // entero aleatorio en [0, maximo)
        {
            byte[] bytes = new byte[4];
            // limite is the largest multiple of maximo not above uint.MaxValue. For maximo 70, the
            // remainder is 45 and limite is 4294967250. Rejecting values at or above it keeps
            // every result of the modulo equally likely. maximo must be positive.
            uint limite = uint.MaxValue - (uint.MaxValue % (uint)maximo);
            uint valor;
            do
            {
                aleatorio.GetBytes(bytes);
                valor = BitConverter.ToUInt32(bytes, 0);
            } while (valor >= limite);
            return (int)(valor % (uint)maximo);
        }

    }
}
