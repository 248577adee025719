/*
 * Extends Animal with name, height, age and alive state, set by either constructor or the
 * properties; Crecer and Envejecer add their argument to height and age.
 */
using System;
namespace Personita
{
    class Persona : Animal
    {
        public string Nombre { get; set; } 
        public double Altura { get; set; }
        public int Edad { get; set; }
        public bool Vivo { get; set; }

        public Persona(string nombre, double altura, int edad, bool vivo)
        {
            this.Nombre = nombre;
            this.Altura = altura;
            this.Edad = edad;
            this.Vivo = vivo;
        }
        
        /// <summary>
        /// Leaves every property at its default: null name, zero height and age, false.
        /// </summary>
        public Persona()
        {
        }

        public void Crecer(double cm)
        {
            Console.WriteLine("Creciendo {0} cm", cm);
            Altura += cm;
        }
        public void Envejecer(int anyos)
        {
            Edad += anyos;
        }


    }
}
