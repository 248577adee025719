/*
 * Runs a console calculator that repeats until the user picks option 5. Each pass shows a menu
 * and, for options 1 to 4, reads two numbers and prints the sum, difference, product or quotient.
 * The numbers go through MiParse, which uses CuentaCaracteres to decide whether to turn a dot into
 * a comma before float.Parse reads the text with the current culture.
 */
using System;

namespace MiCalculadora
{


    class Program
    {

        static void Main(string[] args)
        {
            string numeroUno = "";
            string numeroDos = "";
            float numeroUnoTransformado = 0;
            float numeroDosTransformado = 0;
            float resultado = 0;
            string operacion = "";
            int seleccion;

            do
            {
                Console.WriteLine("NUMBER CRUNCHER 3000");
                Console.WriteLine("--------------------");
                Console.WriteLine("1. Sumar");
                Console.WriteLine("2. Restar");
                Console.WriteLine("3. Multiplicar");
                Console.WriteLine("4. Dividir");
                Console.WriteLine("5. SALIR");
                Console.Write("Elige una opción: ");
                // Text that is not an integer makes int.Parse throw and ends the program, while
                // integers outside 1 to 5 reach the default branch.
                seleccion = int.Parse(Console.ReadLine());

                if (seleccion >= 1 && seleccion <= 4)
                {
                    Console.Write("\nIntroduce el primer numero: ");
                    numeroUno = Console.ReadLine();
                    numeroUnoTransformado =  MiParse(numeroUno);
                    Console.Write("Introduce el segundo numero: ");
                    numeroDos = Console.ReadLine();
                    numeroDosTransformado = MiParse(numeroDos);
                }

                switch (seleccion)
                {
                    case 1:
                        resultado = numeroUnoTransformado + numeroDosTransformado;
                        operacion = "suma";
                        break;
                    case 2:
                        resultado = numeroUnoTransformado - numeroDosTransformado;
                        operacion = "resta";
                        break;
                    case 3:
                        resultado = numeroUnoTransformado * numeroDosTransformado;
                        operacion = "multiplicación";
                        break;
                    case 4:
                        // Float division does not throw on a zero divisor: 5 / 0 gives Infinity
                        // and 0 / 0 gives NaN, and that value is printed.
                        resultado = numeroUnoTransformado / numeroDosTransformado;
                        operacion = "división";
                        break;
                    case 5:
                        Console.WriteLine("\n Ha sido un placer, hasta pronto");
                        break;
                    default:
                        Console.WriteLine("\nOpción incorrecta\n");
                        break;
                }
                // Only options 1 to 4 ran an operation, so only they print a result.
                if (seleccion >= 1 && seleccion <= 4)
                {
                    Console.WriteLine("\nEl resultado es de la " + operacion + " es: " + resultado + "\n");
                }

            } while (!(seleccion.Equals(5)));

            // Waits for one more line of input before Main returns.
            Console.ReadLine();
        }

        /// <summary>
        /// Text with exactly one dot and not exactly one comma has the dot replaced, so "2.5"
        /// becomes "2,5", while "1.000,5" is left unchanged.
        /// </summary>
        private static float MiParse(string str)
        {
            if (CuentaCaracteres(str, '.').Equals(1) && !(CuentaCaracteres(str, ',').Equals(1)))
            {
                str = str.Replace(".", ",");
            }

            return float.Parse(str);
        }

        // Cuenta los caracteres en mi string
        private static int CuentaCaracteres(string str, char c)
        {
            // Counts every occurrence of c, so "1.2.3" with '.' gives 2 and an empty string gives
            // 0.
            int i = 0;
            foreach (var letra in str)
            {
                if (letra.Equals(c))
                {
                    i += 1;
                }
            }
            return i;
        }
    }
}
