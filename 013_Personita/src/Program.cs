/*
 * Fills one Persona through properties and prints it, then grows, ages and breathes it, printing
 * each result.
 */
using System;

namespace Personita
{
    class Program
    {
        static void Main(string[] args)
        {
            Persona lucia = new Persona();
            lucia.Nombre = "Lucia";
            lucia.Altura = 1.77;
            lucia.Vivo = true;
            lucia.Aire = 6;
            Console.WriteLine(lucia.Nombre);
            Console.WriteLine(lucia.Altura);
            // Edad was never set, so this prints 0.
            Console.WriteLine(lucia.Edad);
            Console.WriteLine(lucia.Vivo);
            lucia.Crecer(0.03);
            Console.WriteLine(lucia.Altura);
            lucia.Envejecer(1);
            Console.WriteLine(lucia.Edad);
            lucia.Respirar(2);
            // Aire started at 6, so breathing 2 prints 8.
            Console.WriteLine(lucia.Aire);
            Console.ReadLine();
        }
    }
}
