/*
 * Asks for how many passwords to make and how long they should be, raising the count to at least 1
 * and the length to at least 8. It then creates that many Password objects and prints each one
 * with its strength flag.
 */
using System;
using System.Collections.Generic;

namespace Ejercicio_04_password
{
    class Program
    {
        static void Main(string[] args)
        {
            List<Password> lista_passwords = new List<Password>();
            Console.WriteLine("Numero de contraseñas a generar ( >= 1 ): ");
            // int.Parse throws on input that is not a whole number, so the program stops before
            // generating anything.
            int numero = int.Parse(Console.ReadLine());
            if (numero < 1)
            {
                numero = 1;
            }

            Console.WriteLine("Longitud de las contraseñas a generar ( >= 8 ): ");
            int longitud = int.Parse(Console.ReadLine());
            if(longitud < 8)
            {
                longitud = 8;
            }
            Console.WriteLine("Generando contraseñas...");
            for (int i = 0; i < numero; i++)
            {
                Password pass = new Password(longitud);// crear una contraseña
                lista_passwords.Add(pass);// anyadir a la lista
            }

            foreach (Password p in lista_passwords)
            {
                Console.WriteLine("{0} {1}", p.Contrasenya, p.esFuerte());
                
            }
            // Waits for Enter so the console stays open after the output.
            Console.ReadLine();
        }
    }
}
