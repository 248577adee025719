/*
 * Holds a book's ISBN, title, author and page count, prints them to the console, and compares two
 * books by page count. The four-argument constructor sets every property at once. The empty
 * constructor leaves them at their defaults to be set one by one.
 */
using System;

namespace Ariketa_06_Libro
{
    class Libro
    {
        public string ISBN { get; set; }

        public string Titulo { get; set; }

        public string Autor { get; set; }

        public int NumPaginas { get; set; }

        public Libro(string isbn, string titulo, string autor, int numPaginas)
        {
            ISBN = isbn;
            Titulo = titulo;
            Autor = autor;
            NumPaginas = numPaginas;
        }

        public Libro()
        {

        }

        public void mostrarLibro()
        {
            Console.WriteLine("LIBRO");
            Console.WriteLine("-----");
            Console.WriteLine("ISBN: {0}", ISBN);
            Console.WriteLine("Título: {0}", Titulo);
            Console.WriteLine("Autor: {0}", Autor);
            Console.WriteLine("Numero de Paginas: {0}", NumPaginas);
            Console.WriteLine();
        }

        public void comparaLibro(Libro l)
        {
            String masLargo = "";
            if (this.NumPaginas > l.NumPaginas) masLargo = this.Titulo;
            else if (this.NumPaginas < l.NumPaginas) masLargo = l.Titulo;
            // One of the branches above stores a title only when the page counts differ. On equal
            // counts masLargo stays empty and the tie message prints.
            if (masLargo.Length >0)
                Console.WriteLine("{0} es el mas largo de los dos", masLargo);
            else
                Console.WriteLine("Ambos libros tienen el mismo número de páginas");
        }
    }
}
