/*
 * Runs a console menu that repeats until the user types "0" and sends each numbered choice to a
 * static helper, which reads any input it needs and calls an EFCliente instance. Each helper
 * creates its own EFCliente, so no facade object is shared between menu actions. Listing, viewing
 * and modifying print clients through imprimirCliente. Modifying first fetches the client by id,
 * overwrites its fields, then passes that same object back. Every action ends by waiting for a
 * line of input so its output stays visible before the menu returns.
 */
using System;
using System.Collections.Generic;
using ClienteEFDLL;

namespace EjercicioEntityFramework
{
    class Program
    {
        static void Main(string[] args)
        {
            string opcion;

            // A do-while shows the menu at least once, and the exit test compares the raw input
            // string, so only the exact text "0" ends the loop.
            do
            {
                Console.WriteLine("Selecciona una opción:");
                Console.WriteLine("1. Listar los clientes");
                Console.WriteLine("2. Modificar un cliente");
                Console.WriteLine("3. Insertar un cliente");
                Console.WriteLine("4. Eliminar un cliente");
                Console.WriteLine("5. Ver cliente");
                Console.WriteLine("0. SALIR");
                opcion = Console.ReadLine();
                // Choices are matched as whole strings, so inputs such as " 1" or "01" fall
                // through to the default case.
                switch (opcion)
                {
                    case "1":
                        ListarClientes();
                        break;
                    case "2":
                        ModificarCliente();
                        break;
                    case "3":
                        InsertarNuevoCliente();
                        break;
                    case "4":
                        EliminarCliente();
                        break;
                    case "5":
                        SeleccionarClientePorId();
                        break;
                    case "0":
                        Console.WriteLine("¡ADIOS! Pulsa una tecla para salir");
                        Console.ReadLine();
                        break;
                    // Any other input, including an empty line, is reported; after Enter the loop
                    // continues because the choice is not "0", and the menu is printed again.
                    default:
                        Console.WriteLine("Opción incorrecta. Pulsa una tecla para finalizar");
                        Console.ReadLine();
                        break;
                }
            } while (opcion != "0");

        }
        private static void ListarClientes()
        {
            EFCliente facade = new EFCliente();
            List<Cliente> listCli = facade.ListarClientes();

            foreach (Cliente c in listCli)
            {
                imprimirCliente(c);
            }
            // When the list has no clients the loop prints nothing, and only the beep and the
            // prompt appear.
            Console.Beep();
            Console.WriteLine("Pulse una tecla para finalizar");
            Console.ReadLine();
        }

        private static void ModificarCliente()
        {
            EFCliente facade = new EFCliente();

            Console.WriteLine("Introduce el id del cliente:");

            // int.Parse throws FormatException on non-numeric text, and neither this method nor
            // Main catches it, so such input ends the program.
            int idCliente = int.Parse(Console.ReadLine());
            Cliente c = facade.RecuperarCliente(idCliente);
            // The stored values are shown first, but all three fields below are replaced with new
            // input, so none of the loaded values is kept.
            imprimirCliente(c);

            Console.WriteLine("Introduce el nombre del cliente:");
            c.Nombre = Console.ReadLine();
            Console.WriteLine("Introduce el email del cliente:");
            c.Email = Console.ReadLine();
            Console.WriteLine("Introduce la fecha de nacimiento del cliente:");
            // DateTime.Parse uses the current culture, so "05/03/1990" reads as 5 March under a
            // day-first culture and as 3 May under a month-first one.
            c.FechaNacimiento = DateTime.Parse(Console.ReadLine());

            facade.ModificarCliente(c);
            Console.WriteLine("Pulse una tecla para finalizar");
            Console.ReadLine();
        }

        private static void InsertarNuevoCliente()
        {
            EFCliente facade = new EFCliente();
            Cliente c = new Cliente();

            Console.WriteLine("Introduce el nombre del cliente:");
            c.Nombre = Console.ReadLine();
            Console.WriteLine("Introduce el email del cliente:");
            c.Email = Console.ReadLine();
            Console.WriteLine("Introduce la fecha de nacimiento del cliente:");
            c.FechaNacimiento = DateTime.Parse(Console.ReadLine());

            facade.InsertarCliente(c);
            Console.WriteLine("Cliente creado correctamente. Pulse una tecla para finalizar");
            Console.ReadLine();
        }

        private static void SeleccionarClientePorId()
        {
            EFCliente facade = new EFCliente();

            Console.WriteLine("Introduce el id del cliente:");

            int idCliente = int.Parse(Console.ReadLine());
            Cliente c = facade.RecuperarCliente(idCliente);
            imprimirCliente(c);
            Console.WriteLine("Pulse una tecla para finalizar");
            Console.ReadLine();
        }

        private static void EliminarCliente()
        {
            EFCliente facade = new EFCliente();

            Console.WriteLine("Introduce el id del cliente:");

            // Only the id is read here; the client is not fetched or shown before the delete call.
            int idCliente = int.Parse(Console.ReadLine());

            facade.EliminarCliente(idCliente);

            Console.WriteLine("El cliente ya no se encuentra entre nosotros");
            Console.ReadLine();

        }

        private static void imprimirCliente(Cliente c)
        {
            // The birth date is printed with its default ToString under the current culture.
            Console.WriteLine("Id: {0} - {1} - {2} - {3}", c.Id, c.Nombre, c.Email, c.FechaNacimiento);
            Console.WriteLine("-----------------------------------------------------------------------");
        }

    }


}
