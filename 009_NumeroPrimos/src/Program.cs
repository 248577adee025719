/*
 * Prints every prime from 2 to 100 by trial division, then waits for Enter before exiting.
 */
using System;

namespace NumeroPrimos
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Numeros primos");
            bool lEsPrimo;
            int liNumeros2;
            for (int liNumeros = 2; liNumeros <= 100; liNumeros++)
            {
                lEsPrimo = true;
                liNumeros2 = 2;
                // No divisor above half the number can divide it evenly, so testing stops there.
                // For 2 and 3 the loop never runs, which leaves them prime.
                while (liNumeros2 <= (liNumeros / 2) && lEsPrimo)
                {
                    if (liNumeros % liNumeros2 == 0)
                    {
                        lEsPrimo = false;
                    }
                    liNumeros2++;
                }

                if (lEsPrimo)
                {
                    Console.WriteLine(liNumeros);
                }
            }

            Console.ReadLine();
        }
    }
}
