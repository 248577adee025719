using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Proofs.Tests
{
    /// <summary>
    /// Starts a built part as a user would, `dotnet X.dll`, with its input typed on standard input.
    /// </summary>
    static class Programa
    {
        public static readonly string Raiz = BuscarRaiz();

        static string BuscarRaiz()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Proofs.slnx"))) dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>Path of the dll that the solution built for a folder such as 009_NumeroPrimos.</summary>
        public static string Dll(string carpeta)
        {
            // tests/Proofs.Tests/bin/<Configuration>/net10.0/: the parts are built in the same configuration.
            string configuracion = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            string nombre = Path.GetFileName(carpeta);
            nombre = nombre.Substring(nombre.IndexOf('_') + 1);
            return Path.Combine(Raiz, carpeta, "bin", configuracion, "net10.0", nombre + ".dll");
        }

        public static Process Iniciar(string carpeta, string argumentos = "", string lang = "C.UTF-8")
        {
            var info = new ProcessStartInfo("dotnet", "\"" + Dll(carpeta) + "\" " + argumentos)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = System.Text.Encoding.UTF8,
                WorkingDirectory = Raiz,
            };
            info.Environment.Remove("LC_ALL");
            info.Environment["LANG"] = lang;
            return Process.Start(info);
        }

        /// <summary>
        /// Starts the SQL Server stand-in on 127.0.0.1:1433 with the schema and a fresh database, once it listens.
        /// </summary>
        public static Process IniciarServidor()
        {
            var servidor = Iniciar("stubs/SqlServerStub", "002_ClienteDLL/BDCliente.sql");
            string linea = servidor.StandardOutput.ReadLine();
            if (linea != "Escuchando en 127.0.0.1:1433") Assert.Fail(linea + servidor.StandardError.ReadToEnd());
            return servidor;
        }

        public static void Parar(Process servidor)
        {
            servidor.Kill(true);
            servidor.WaitForExit();
            servidor.Dispose();
        }

        /// <summary>Types the input, closes it and returns everything the program printed.</summary>
        public static string Ejecutar(string carpeta, string entrada, string lang = "C.UTF-8")
        {
            using var proceso = Iniciar(carpeta, "", lang);
            proceso.StandardInput.Write(entrada.Replace("\r", ""));
            proceso.StandardInput.Close();
            var salida = proceso.StandardOutput.ReadToEndAsync();
            var errores = proceso.StandardError.ReadToEndAsync();
            if (!proceso.WaitForExit(60000))
            {
                proceso.Kill(true);
                throw new TimeoutException(carpeta + " did not end:\n" + salida.Result);
            }
            return salida.Result + errores.Result;
        }
    }
}
