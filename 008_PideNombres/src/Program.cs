/*
 * Reads names until the user types 0, then prints them in input order.
 */
using System;
using System.Collections.Generic;

namespace PideNombres
{
    class Program
    {
        static void Main(string[] args)
        {
            String nombre = "";

            List<String> listadoNombres = new List<string>();

            do
            {
                Console.Write("Nombre: ");
                nombre = Console.ReadLine();

                // The exact text 0 is the stop marker and is never stored; empty lines are.
                if (!nombre.Equals("0"))
                {
                    listadoNombres.Add(nombre);
                }
            } while (nombre != "0");

            foreach (String nombreListado in listadoNombres)
            {
                Console.WriteLine(nombreListado);
            }

            // Waits for Enter before exiting.
            Console.ReadLine();
            
        }
    }
}
