/*
 * Builds a fixed list of appliances, prices each one and prints a subtotal per appliance type plus
 * a grand total. Electrodomestico holds price, colour, energy letter and weight, and adds
 * surcharges for energy class and weight. Lavadora and Television override calcularPrecioFinal to
 * run those base surcharges first and then add their own for load, resolution or TDT tuner. Every
 * surcharge goes through aplicarIncremento, which starts PrecioFinal from Precio on the first call
 * and logs each step. calculaTotales must call calcularPrecioFinal before reading PrecioFinal,
 * because the constructors leave it at 0.
 */
using System;
using System.Collections.Generic;

namespace Ejercicio_04_Electrodomestico
{
    class Program
    {
        static void Main(string[] args)
        {

            //Creación Array Electrodomésticos
            List<Electrodomestico> electrodomesticos = new List<Electrodomestico>();

            // The four-argument constructor validates colour and energy class; the other two fill
            // in the defaults directly.
            electrodomesticos.Add(new Electrodomestico(150, "rojo", 'C', 45));
            electrodomesticos.Add(new Electrodomestico(1000, 300));
            electrodomesticos.Add(new Electrodomestico());

            // Lavadora(600, 90) resolves to the (precio, peso) overload; Lavadora(8) and
            // Lavadora(45) set only the load and keep the base defaults of price 100 and weight 5.
            electrodomesticos.Add(new Lavadora(600, 90));
            electrodomesticos.Add(new Lavadora(8));
            electrodomesticos.Add(new Lavadora());
            electrodomesticos.Add(new Lavadora(45));

            electrodomesticos.Add(new Television(299, 25));
            // "gold" is not in the list of valid colours, so this television falls back to
            // "blanco".
            electrodomesticos.Add(new Television(27, true, 699, "gold", 'A', 32));
            // Priced from 699: +60 for class C gives 759, +80 for weight 55 gives 839, +209.7 for
            // resolution 45 gives 1048.7, and +50 for the tuner gives 1098.7.
            electrodomesticos.Add(new Television(45, true, 699, "negro", 'C', 55));

            //Se Calculan los precios de todos los electrodomésticos
            calculaTotales(electrodomesticos);

            // Waits for Enter so the console output stays visible.
            Console.ReadLine();
        }

        private static void calculaTotales(List<Electrodomestico> electrodomesticos)
        {
            // Keyed by runtime class name, so totals split into Electrodomestico, Lavadora and
            // Television instead of all counting as the base class.
            Dictionary<string, double> totalPorTipo = new Dictionary<string, double>();
            foreach (Electrodomestico electrodomestico in electrodomesticos)
            {
                // Details print before pricing, so each appliance's surcharge lines follow its
                // data.
                electrodomestico.mostrarValores();
                // Must run before PrecioFinal is read, since PrecioFinal stays 0 until this call.
                electrodomestico.calcularPrecioFinal();

                string tipo = electrodomestico.GetType().Name;

                try
                {
                    // Only the first appliance of each type hits a missing key; the indexer then
                    // throws KeyNotFoundException and the catch stores the first price. Totals sum
                    // PrecioFinal, with the surcharges just computed.
                    totalPorTipo[tipo] += electrodomestico.PrecioFinal;
                }
                catch
                {
                    totalPorTipo[tipo] = electrodomestico.PrecioFinal;
                }

            }
            double totalFinal = 0;
            Console.WriteLine();

            foreach (KeyValuePair<string, double> valores in totalPorTipo)
            {
                Console.WriteLine("Total tipo {0}: {1}", valores.Key, valores.Value);
                // The grand total is the sum of the per-type subtotals, which equals the sum of
                // every final price.
                totalFinal += valores.Value;
            }
            Console.WriteLine("Total Final: {0} ", totalFinal);
        }



        /// <summary>
        /// Its default field values (100, "blanco", 'F', 5) are used by the shorter constructors
        /// and as fallbacks when validation rejects input.
        /// </summary>
        class Electrodomestico
        {

            public double Precio { get; set; }
            public String Color { get; set; }
            public char Consumo { get; set; }
            public double Peso { get; set; }

            /// <summary>
            /// Holds 0 until calcularPrecioFinal runs; aplicarIncremento treats 0 as the signal to
            /// start from Precio.
            /// </summary>
            public double PrecioFinal { get; set; }

            private double defaultPrecio = 100;
            private String defaultColor = "blanco";
            private char defaultConsumo = 'F';
            private double defaultPeso = 5;

            private String[] coloresValidos = { "blanco", "negro", "rojo", "azul", "gris" };

            //Constructores
            public Electrodomestico(double precio, String color, char consumo, double peso)
            {
                Precio = precio;
                Color = color;
                Consumo = consumo;
                Peso = peso;

                PrecioFinal = 0;

                // Only this constructor validates; the (precio, peso) and parameterless
                // constructors assign the default colour and class directly.
                comprobarConsumoEnergetico(Consumo);
                comprobarColor(Color);
            }

            public Electrodomestico(double precio, double peso)
            {
                Precio = precio;
                Peso = peso;
                Color = defaultColor;
                Consumo = defaultConsumo;
                PrecioFinal = 0;
            }

            public Electrodomestico()
            {
                Precio = defaultPrecio;
                Color = defaultColor;
                Consumo = defaultConsumo;
                Peso = defaultPeso;
                PrecioFinal = 0;
            }

            //Métodos
            private void comprobarConsumoEnergetico(char letra)
            {
                // Checks the Consumo property: letters A to F stay, and any other character,
                // including lowercase 'a', becomes 'F'.
                if ("ABCDEF".IndexOf(Consumo) < 0)
                {
                    Consumo = defaultConsumo;
                }
            }

            private void comprobarColor(String color)
            {
                bool valido = false;
                foreach (String colorValido in coloresValidos)
                {
                    // Only the input is lowercased, so "Rojo" is accepted and kept with its
                    // original casing, while "gold" is rejected.
                    if (colorValido.Equals(color.ToLower()))
                    {
                        valido = true;
                    }
                }

                if (!valido)
                {
                    Color = defaultColor;
                }
            }

            public virtual void calcularPrecioFinal()
            {
                double incremento = 0;
                // Resetting to 0 makes the first aplicarIncremento start again from Precio, so
                // repeated calls do not stack surcharges.
                PrecioFinal = 0;

                //Por Consumo
                if (Consumo == 'A')
                {
                    incremento = 100;
                }
                else if (Consumo == 'B')
                {
                    incremento = 80;
                }
                else if (Consumo == 'C')
                {
                    incremento = 60;
                }
                else if (Consumo == 'D')
                {
                    incremento = 50;
                }
                else if (Consumo == 'E')
                {
                    incremento = 30;
                }
                else if (Consumo == 'F')
                {
                    incremento = 10;
                }
                aplicarIncremento("Consumo", incremento);

                //Por Peso
                incremento = 0;

                // Under 20 adds 10, 20 to under 50 adds 50, 50 to under 80 adds 80, and 80 or more
                // adds 100. Example: price 150, class C, weight 45 gives 150+60=210, then +50=260.
                if (Peso < 20)
                {
                    incremento = 10;
                }
                else if (Peso < 50)
                {
                    incremento = 50;
                }
                else if (Peso < 80)
                {
                    incremento = 80;
                }
                else
                {
                    incremento = 100;
                }
                aplicarIncremento("Peso", incremento);
            }

            /// <summary>
            /// The first call copies Precio into PrecioFinal, then every call adds its amount and
            /// logs the running total; an increment of 0 still prints a line.
            /// </summary>
            public virtual void aplicarIncremento(String motivo, double incremento)
            {
                if (PrecioFinal == 0)
                {
                    PrecioFinal = Precio;
                }
                PrecioFinal += incremento;
                Console.WriteLine("Por {0} +{1} : {2}", motivo, incremento, PrecioFinal);

            }

            public virtual void mostrarValores()
            {
                Console.WriteLine();
                // GetType returns the runtime class, so subclasses print their own name.
                Console.WriteLine(this.GetType().Name);
                Console.WriteLine("Peso:\t\t{0}", Peso);
                Console.WriteLine("Color:\t\t{0}", Color);
                Console.WriteLine("Consumo:\t{0}", Consumo);
                Console.WriteLine("Precio:\t\t{0}", Precio);

            }

        }

        class Lavadora : Electrodomestico
        {
            //Atributos
            private double defaultCarga = 5;
            public double Carga { get; set; }


            //Constructores
            public Lavadora() : base()
            {
                Carga = defaultCarga;
            }

            /// <summary>
            /// Implicitly runs the parameterless base constructor, so colour and class become
            /// "blanco" and 'F' before price and weight are overwritten.
            /// </summary>
            public Lavadora(double precio, double peso)
            {
                Precio = precio;
                Peso = peso;
                Carga = defaultCarga;
            }


            /// <summary>
            /// Also keeps the base defaults: price 100, weight 5, class 'F'.
            /// </summary>
            public Lavadora(double carga)
            {
                Carga = carga;
            }

            //Métodos
            public override void calcularPrecioFinal()
            {
                base.calcularPrecioFinal();
                double incremento = 0;

                // A load above 30 adds 50. Example: Lavadora(45) gives 100+10 (class F)=110, +10
                // (weight 5)=120, +50=170.
                if (Carga > 30)
                {
                    incremento = 50;
                }
                aplicarIncremento("Carga", incremento);
            }

            public override void mostrarValores()
            {
                base.mostrarValores();
                Console.WriteLine("Carga:\t\t{0}", Carga);
            }
        }

        class Television : Electrodomestico
        {
            //Atributos
            public double Resolucion;
            public bool sintonizadorTDT;

            private double defaultResolucion = 20;
            private bool defaultSintonizadorTDT = false;

            //Constructores
            public Television()
            {
                Resolucion = defaultResolucion;
                sintonizadorTDT = defaultSintonizadorTDT;
            }

            /// <summary>
            /// Colour and class come from the base defaults; resolution is 20 and there is no
            /// tuner.
            /// </summary>
            public Television(double precio, double peso)
            {
                Precio = precio;
                Peso = peso;
                Resolucion = defaultResolucion;
                sintonizadorTDT = defaultSintonizadorTDT;
            }

            /// <summary>
            /// The only Television constructor that goes through the base validation of colour and
            /// class.
            /// </summary>
            public Television(double resolucion, bool sintonizadorTDT, double precio, string color, char consumo, double peso) :
                base(precio, color, consumo, peso)
            {
                this.Resolucion = resolucion;
                this.sintonizadorTDT = sintonizadorTDT;
            }

            //Métodos
            public override void calcularPrecioFinal()
            {
                base.calcularPrecioFinal();
                double incremento = 0;

                // Above 40 adds 30% of the base Precio, not of the running PrecioFinal: a price of
                // 699 adds 209.7.
                if (Resolucion > 40)
                {
                    incremento = Precio * 0.3;
                }
                aplicarIncremento("Resolucion", incremento);

                incremento = 0;
                if (sintonizadorTDT)
                {
                    incremento = 50;
                }

                aplicarIncremento("TDT", incremento);
            }

            public override void mostrarValores()
            {
                base.mostrarValores();
                Console.WriteLine("Resolucion:\t{0}", Resolucion);
                Console.WriteLine("TDT:\t\t{0}", sintonizadorTDT);
            }

        }

    }
}
