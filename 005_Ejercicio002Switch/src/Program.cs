using System;

namespace Ejercicio_002_Switch
{
    class Program
    {
        /// <summary>
        /// One pass only: reads one month, prints one line, then waits for Enter so the window
        /// stays open.
        /// </summary>
        static void Main(string[] args)
        {
            // Variables
            int mes = 0;
            // Pedimos que el usuario introduzca un número y lo parseamos
            Console.WriteLine("Introduce el numero del mes");
            // TryParse leaves mes at 0 for empty input, letters, an out-of-range value or the end
            // of input, so they reach the default branch like any other invalid month.
            Int32.TryParse(Console.ReadLine(), out mes);
            // Switch que realiza un cambio si el usuario introduce un número válido o "default" si introduce un número inválido.
            switch (mes)
            {
                // Each case maps month number to its Basque name; the order follows the calendar,
                // so January is 1, not 0.
                case 1:
                    {
                        Console.WriteLine("Urtarrila");
                        break;
                    }

                case 2:
                    {
                        Console.WriteLine("Otsaila");
                        break;
                    }

                case 3:
                    {
                        Console.WriteLine("Martxoa");
                        break;
                    }

                case 4:
                    {
                        Console.WriteLine("Apirila");
                        break;
                    }

                case 5:
                    {
                        Console.WriteLine("Maiatza");
                        break;
                    }

                case 6:
                    {
                        Console.WriteLine("Ekaina");
                        break;
                    }

                case 7:
                    {
                        Console.WriteLine("Uztaila");
                        break;
                    }

                case 8:
                    {
                        Console.WriteLine("Abuztua");
                        break;
                    }

                case 9:
                    {
                        Console.WriteLine("Iraila");
                        break;
                    }

                case 10:
                    {
                        Console.WriteLine("Urria");
                        break;
                    }

                case 11:
                    {
                        Console.WriteLine("Azaroa");
                        break;
                    }

                case 12:
                    {
                        Console.WriteLine("Abendua");
                        break;
                    }

                // Catches every value outside 1 to 12, including zero, negatives and unreadable
                // input; it only prints a message and does not ask again.
                default:
                    {
                        Console.WriteLine("Introduce un mes valido");
                        break;
                    }

            }
            // Hacemos un ReadLine para que no se cierre la consola
            Console.ReadLine();
        }
    }
}
