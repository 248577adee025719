/*
 * Creates two accounts, deposits to one and overdraws the other, then waits for Enter.
 */
using System;

namespace MiCuentaProg
{
    class Program
    {
        static void Main(string[] args)
        {
            Cuenta c1 = new Cuenta("Titular Uno");
            Cuenta c2 = new Cuenta("Titular Dos", 100.50);

            c1.Cantidad = 5000.01;
            c1.ingresar(6000.01);
            // Exceeds c2's 100.50, so its balance becomes 0.
            c2.retirar(6000.01);


            Console.ReadLine();
        }
    }
}
