/*
 * Accumulates air: Respirar prints the amount and adds it to Aire, starting from zero.
 */
using System;
namespace Personita
{
    class Animal
    {
        public int Aire { get; set; }
        public void Respirar (int aire)
        {
            Console.WriteLine("Respirando {0}cm3 de aire", aire);
            Aire += aire;    
        }
    }
}
