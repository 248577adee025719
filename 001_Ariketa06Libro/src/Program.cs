/*
 * Builds two books, prints both, then compares them: with 678 against 478 pages, "El Quijote" is
 * reported as longer. ReadLine then waits for input before the program ends.
 */
using System;

namespace Ariketa_06_Libro
{
    class Program
    {
        static void Main(string[] args)
        {
            Libro l1 = new Libro("121-212-1", "El Quijote", "Cervantes", 678);
            Libro l2 = new Libro("321-262-1", "Lazarillo", "Anonimo", 478);

            l1.mostrarLibro();
            l2.mostrarLibro();
            l1.comparaLibro(l2);
            Console.ReadLine();
        }
    }
}
