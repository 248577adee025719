/*
 * Runs a console menu that lists, edits, inserts, deletes and shows clients through
 * ClienteDLL.ClienteRepository, with each option reading its input from the console. Every handler
 * builds its own repository instance, directly or through ImprimirClientes, so no repository state
 * is shared between options. Each handler ends with a Console.ReadLine pause, because the next
 * menu redraw clears the screen.
 */
using System;
using System.Collections.Generic;

namespace GestionClientes {
    class Program {
        /// <summary>
        /// Any input other than "1" to "5" matches no case and just redraws the menu; the loop ends
        /// only on exactly "0", so "6" or " 1" loops again.
        /// </summary>
        static void Main(string[] args) {
            string opcion;
            do{
                ImprimirMenu();
                opcion = Console.ReadLine();

                switch( opcion ){
                    case "1": // Mostrar Clientes
                        OpcionMostrarClientes();
                        break;
                    case "2": // Modificar Cliente
                        OpcionModificarCliente();
                        break;
                    case "3": // Insertar Cliente
                        OpcionInsertarCliente();
                        break;
                    case "4": // Eliminar
                        OpcionEliminarCliente();
                        break;
                    case "5": // Cliente
                        OpcionVerCliente();
                        break;
                }
            }while( opcion != "0" );
        }

        static void ImprimirMenu(){
            // Clearing here erases whatever the last option printed, which is why every handler
            // waits for Enter before returning.
            Console.Clear();
            Console.WriteLine( "MENU PRINCIPAL");
            Console.WriteLine( "1. Listar Clientes");
            Console.WriteLine( "2. Modificar Cliente");
            Console.WriteLine( "3. Insertar Cliente");
            Console.WriteLine( "4. Eliminar Cliente");
            Console.WriteLine( "5. Ver Cliente");
            Console.WriteLine( "0. SALIR");
            Console.Write( ":");
        }

        static void OpcionMostrarClientes(){
            ImprimirClientes();
            // Pauses so the listing stays visible until the next Console.Clear.
            Console.ReadLine();
        }

        static void OpcionModificarCliente(){
            var repositorio = new ClienteDLL.ClienteRepository();

            Console.Write( "ID: ");
            int id = int.Parse( Console.ReadLine() );

            var cliente = repositorio.RecuperarCliente( id );

            // The stored record is fetched first, so PedirDatos edits that existing object before
            // it is passed back to ModificarCliente.
            cliente.PedirDatos();
            repositorio.ModificarCliente( cliente );
            Console.WriteLine( "Cliente Modificado correctamente" );

            // Recupera de la BD al cliente modificado
            // Re-reads by the ID on the edited object rather than the typed one, so what is shown
            // is the stored record after saving, not the in-memory copy.
            var modificado = repositorio.RecuperarCliente( cliente.IdCliente );
            modificado.MostrarCliente();

            Console.ReadLine();
        }

        static void OpcionInsertarCliente(){
            var repositorio = new ClienteDLL.ClienteRepository();
            // A fresh Cliente is filled entirely by PedirDatos; no ID is asked for here, unlike
            // the edit, delete and view options.
            var cliente = new ClienteDLL.Cliente();
            cliente.PedirDatos();
            repositorio.InsertarCliente( cliente );
            Console.Write( "Cliente insertado correctamente" );

            Console.ReadLine();
        }

        static void OpcionEliminarCliente(){
            var repositorio = new ClienteDLL.ClienteRepository();
            Console.Write("ID: ");
            int id = int.Parse( Console.ReadLine() );
            repositorio.EliminarCliente( id  );

            // Listing right after the delete lets the user see the remaining clients.
            ImprimirClientes();
            Console.Write("El cliente ha sufrido un 'accidente'");

            Console.ReadLine();
        }

        static void OpcionVerCliente(){
            Console.Write("ID: ");
            int id = int.Parse( Console.ReadLine() );

            var repositorio = new ClienteDLL.ClienteRepository();
            var cliente = repositorio.RecuperarCliente( id );
            cliente.MostrarCliente();

            Console.ReadLine();
        }

        /// <summary>
        /// Shared by the list and delete options; each call asks the repository for the current
        /// list.
        /// </summary>
        static void ImprimirClientes(){
            var repositorio = new ClienteDLL.ClienteRepository();
            List<ClienteDLL.Cliente> clientes = repositorio.ListarClientes();

            // An empty list prints nothing, leaving only the pause.
            foreach( var c in clientes ){
                c.MostrarCliente();
            }
        }

    }
}
