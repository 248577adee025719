/*
 * Keeps an account holder's name and balance, and changes the balance through deposit and
 * withdrawal methods that each print the new balance.
 */
using System;

namespace MiCuentaProg
{
    class Cuenta
    {
        public string Titular { get; set; }
        public double Cantidad { get; set; }

        public Cuenta(string titular, double cantidad)
        {
            Titular = titular;
            Cantidad = cantidad;
        }

        public Cuenta(string titular)
        {
            Titular = titular;
        }

        public void ingresar(double q)
        {
            // Zero or negative amounts are ignored, but the balance is still printed.
            if (q>0)
            {
                Cantidad = Cantidad + q;
            }
            Console.WriteLine("La cantidad de {0} ahora es {1}",Titular,Cantidad);
        }

        public void retirar(double q)
        {
            // Overdrawing empties the account instead of going negative: taking 6000.01 from
            // 100.50 leaves 0.
            if (q>Cantidad)
            {
                Cantidad = 0;
            }
            else
            {
                Cantidad = Cantidad - q;
            }
            Console.WriteLine("La cantidad de {0} ahora es {1}", Titular, Cantidad);

        }

    }
}
