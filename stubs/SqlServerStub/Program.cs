// Stand-in for SQL Server, which can't be had on these machines. It speaks as much of the TDS
// protocol (MS-TDS 7.4, no encryption) as System.Data.SqlClient needs, listens on 127.0.0.1:1433,
// and runs the requests on an in-memory SQLite database that lasts as long as the process.
// The T-SQL scripts named on the command line are run at start, as sqlcmd would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStub
{
    /// <summary>
    /// Main opens the one shared SQLite connection, runs the scripts through Traducir, then gives
    /// each accepted TCP client its own thread in Atender. Atender reads whole messages and
    /// dispatches them by packet type under one lock, so requests from all clients run one at a
    /// time on the same connection, and Enviar sends each reply back in packets.
    /// </summary>
    class Program
    {
        static readonly SqliteConnection bd = new SqliteConnection("Data Source=:memory:");
        static readonly object cerrojo = new object();
        static readonly byte[] collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
        static readonly DateTime base1900 = new DateTime(1900, 1, 1);
        /// <summary>
        /// One transaction serves the whole process: after a BEGIN on any connection, Ejecutar runs
        /// every connection's statements inside it, whereas SQL Server keeps a transaction per
        /// session.
        /// </summary>
        static SqliteTransaction transaccion;
        static long numeroTransaccion;

        static void Main(string[] args)
        {
            bd.Open();
            foreach (string script in args)
            {
                using var comando = bd.CreateCommand();
                comando.CommandText = Traducir(File.ReadAllText(script));
                comando.ExecuteNonQuery();
            }
            var escucha = new TcpListener(IPAddress.Loopback, 1433);
            escucha.Start();
            Console.WriteLine("Escuchando en 127.0.0.1:1433");
            while (true)
            {
                TcpClient cliente = escucha.AcceptTcpClient();
                new Thread(() => Atender(cliente)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Rewrites the T-SQL that the project sends into SQLite's dialect.
        /// </summary>
        static string Traducir(string sql)
        {
            sql = sql.Replace("[dbo].", "");
            sql = Regex.Replace(sql, @"\bINT\s+IDENTITY\s*\(1,\s*1\)\s+NOT NULL\s+PRIMARY KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            // Entity Framework's forms: TOP (n), INSERT without INTO, DELETE without FROM, and a batch of
            // two statements, each at the start of a line, with no semicolon between them.
            sql = Regex.Replace(sql, @"^(\s*SELECT)\s+TOP\s*\((\d+)\)(.*)$", "$1$3 LIMIT $2", RegexOptions.Singleline);
            sql = Regex.Replace(sql, @"\bINSERT\s+(?!INTO\b)", "INSERT INTO ");
            sql = Regex.Replace(sql, @"\bDELETE\s+(?!FROM\b)", "DELETE FROM ");
            sql = Regex.Replace(sql, @"\n(?=(SELECT|INSERT|UPDATE|DELETE)\b)", ";\n");
            sql = sql.Replace("@@ROWCOUNT", "changes()").Replace("scope_identity()", "last_insert_rowid()");
            return sql;
        }

        static void Atender(TcpClient cliente)
        {
            using (cliente)
            {
                NetworkStream red = cliente.GetStream();
                try
                {
                    while (true)
                    {
                        byte tipo = LeerMensaje(red, out byte[] datos);
                        var respuesta = new MemoryStream();
                        var w = new BinaryWriter(respuesta);
                        lock (cerrojo)
                        {
                            // Any other packet type, such as an attention, gets an empty reply,
                            // where SQL Server answers an attention with a DONE that carries the
                            // attention bit.
                            switch (tipo)
                            {
                                case 0x12: Prelogin(w); break;
                                // The LOGIN7 body is never read, so any user, password and
                                // database are accepted, unlike SQL Server, which checks the
                                // credentials and opens the database asked for.
                                case 0x10: Login(w); break;
                                case 0x01: Lote(datos, w); break;
                                case 0x03: Rpc(datos, w); break;
                                case 0x0E: Transaccion(datos, w); break;
                            }
                        }
                        Enviar(red, respuesta.ToArray());
                    }
                }
                catch (EndOfStreamException) { }
                catch (IOException) { }
            }
        }

        /// <summary>
        /// Reads one message, which may span several packets, and returns its packet type.
        /// </summary>
        static byte LeerMensaje(Stream red, out byte[] datos)
        {
            var mensaje = new MemoryStream();
            byte[] cabecera = new byte[8];
            do
            {
                red.ReadExactly(cabecera);
                byte[] cuerpo = new byte[(cabecera[2] << 8 | cabecera[3]) - 8];
                red.ReadExactly(cuerpo);
                mensaje.Write(cuerpo);
            } while ((cabecera[1] & 0x01) == 0); // End of message; other status bits, such as RESETCONNECTION, change nothing here.
            datos = mensaje.ToArray();
            return cabecera[0];
        }

        /// <summary>
        /// Sends a tabular result, in packets no larger than the 4096 bytes every client accepts.
        /// </summary>
        static void Enviar(Stream red, byte[] datos)
        {
            int desde = 0;
            byte numero = 1;
            do
            {
                int tamano = Math.Min(4088, datos.Length - desde);
                bool ultimo = desde + tamano == datos.Length;
                red.Write(new byte[] { 0x04, (byte)(ultimo ? 1 : 0), (byte)((tamano + 8) >> 8), (byte)(tamano + 8), 0, 0, numero++, 0 });
                red.Write(datos, desde, tamano);
                desde += tamano;
            } while (desde < datos.Length);
        }

        static void Prelogin(BinaryWriter w)
        {
            // Options VERSION (6 bytes at offset 11) and ENCRYPTION (1 byte at 17), then the terminator.
            w.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF });
            w.Write(new byte[] { 15, 0, 0x07, 0xD0, 0, 0 });
            w.Write((byte)0x02); // Encryption not supported: LOGIN7 comes in clear.
        }

        static void Login(BinaryWriter w)
        {
            Token(w, 0xAD, t =>
            {
                t.Write((byte)1);
                t.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4, big-endian.
                BVarchar(t, "SqlServerStub");
                t.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            // Only the collation ENVCHANGE follows the login ack; SQL Server also reports the
            // database, language and packet size here.
            EnvChange(w, 7, collation, new byte[0]);
            Done(w, 0, 0);
        }

        static void Lote(byte[] datos, BinaryWriter w)
        {
            int cabeceras = BitConverter.ToInt32(datos, 0);
            Ejecutar(Encoding.Unicode.GetString(datos, cabeceras, datos.Length - cabeceras), new List<KeyValuePair<string, object>>(), w);
        }

        /// <summary>
        /// A call to sp_executesql: the statement, the declaration of its parameters, then their values.
        /// </summary>
        static void Rpc(byte[] datos, BinaryWriter w)
        {
            var r = new BinaryReader(new MemoryStream(datos));
            r.BaseStream.Position = r.ReadInt32();
            if (r.ReadUInt16() == 0xFFFF) r.ReadUInt16(); // ProcID
            r.ReadUInt16(); // Option flags
            var parametros = new List<KeyValuePair<string, object>>();
            while (r.BaseStream.Position < datos.Length)
            {
                string nombre = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte(); // Status flags
                parametros.Add(new KeyValuePair<string, object>(nombre, LeerValor(r)));
            }
            // The procedure name or ProcID is never looked at: every RPC is taken as
            // sp_executesql, with parameter 0 the statement, 1 the declaration, which is skipped,
            // and the rest the values, while SQL Server runs whichever procedure is named.
            Ejecutar((string)parametros[0].Value, parametros.GetRange(2, parametros.Count - 2), w);
        }

        static object LeerValor(BinaryReader r)
        {
            byte tipo = r.ReadByte();
            int longitud;
            switch (tipo)
            {
                case 0xE7: // NVARCHAR
                    r.ReadUInt16();
                    r.ReadBytes(5);
                    longitud = r.ReadUInt16();
                    return longitud == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(longitud));
                case 0x26: // INTN
                    r.ReadByte();
                    longitud = r.ReadByte();
                    return longitud == 0 ? null : longitud == 8 ? r.ReadInt64() : r.ReadInt32();
                case 0x6F: // DATETIMN: days since 1900 and 1/300 seconds since midnight
                    r.ReadByte();
                    if (r.ReadByte() == 0) return null;
                    return base1900.AddDays(r.ReadInt32()).AddTicks(r.ReadUInt32() * 100000L / 3);
                case 0x2A: // DATETIME2N: time in units of 10^-scale seconds, then days since 0001-01-01
                    int escala = r.ReadByte();
                    longitud = r.ReadByte();
                    if (longitud == 0) return null;
                    long hora = 0;
                    for (int i = 0; i < longitud - 3; i++) hora |= (long)r.ReadByte() << (8 * i);
                    for (int i = escala; i < 7; i++) hora *= 10;
                    return new DateTime(0).AddDays(r.ReadUInt16() | r.ReadByte() << 16).AddTicks(hora);
                default:
                    throw new NotSupportedException("Tipo de parámetro no soportado: 0x" + tipo.ToString("X2"));
            }
        }

        static void Transaccion(byte[] datos, BinaryWriter w)
        {
            ushort peticion = BitConverter.ToUInt16(datos, BitConverter.ToInt32(datos, 0));
            byte[] descriptor = BitConverter.GetBytes(numeroTransaccion);
            if (peticion == 5) // BEGIN_XACT
            {
                transaccion = bd.BeginTransaction();
                descriptor = BitConverter.GetBytes(++numeroTransaccion);
                EnvChange(w, 8, descriptor, new byte[0]);
            }
            else if (peticion == 7) // COMMIT_XACT
            {
                transaccion.Commit();
                transaccion = null;
                EnvChange(w, 9, new byte[0], descriptor);
            }
            else if (peticion == 8) // ROLLBACK_XACT
            {
                transaccion.Rollback();
                transaccion = null;
                EnvChange(w, 10, new byte[0], descriptor);
            }
            Done(w, 0, 0);
        }

        /// <summary>
        /// Runs the statements on SQLite and answers with their rows and counts, or with the error.
        /// </summary>
        static void Ejecutar(string sql, List<KeyValuePair<string, object>> parametros, BinaryWriter w)
        {
            try
            {
                using var comando = bd.CreateCommand();
                comando.CommandText = Traducir(sql);
                comando.Transaction = transaccion;
                foreach (var p in parametros) comando.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
                using var lector = comando.ExecuteReader();
                do
                {
                    if (lector.FieldCount > 0) Filas(lector, w);
                } while (lector.NextResult());
                if (lector.RecordsAffected >= 0) Done(w, 0x10, lector.RecordsAffected);
                else Done(w, 0, 0);
            }
            catch (Exception e)
            {
                Token(w, 0xAA, t =>
                {
                    // Every failure goes out as error 50000, state 1, class 16, with a line field
                    // of 1 and SQLite's message, instead of SQL Server's own number and text, so
                    // SqlException.Number is always 50000 here.
                    t.Write(50000);
                    t.Write((byte)1);
                    t.Write((byte)16);
                    t.Write((ushort)e.Message.Length);
                    t.Write(Encoding.Unicode.GetBytes(e.Message));
                    BVarchar(t, "SqlServerStub");
                    BVarchar(t, "");
                    t.Write(1);
                });
                Done(w, 0x02, 0);
            }
        }

        /// <summary>
        /// One result set: INTN(4) for integer columns, DATETIMN(8) for dates, NVARCHAR for the rest.
        /// </summary>
        static void Filas(SqliteDataReader lector, BinaryWriter w)
        {
            int columnas = lector.FieldCount;
            char[] tipos = new char[columnas];
            w.Write((byte)0x81);
            w.Write((ushort)columnas);
            for (int i = 0; i < columnas; i++)
            {
                string declarado = lector.GetDataTypeName(i).ToUpperInvariant();
                tipos[i] = declarado.Contains("INT") ? 'i' : declarado.Contains("DATE") ? 'f' : 's';
                w.Write(0);
                w.Write((ushort)0x0001); // Nullable
                if (tipos[i] == 'i') w.Write(new byte[] { 0x26, 4 });
                else if (tipos[i] == 'f') w.Write(new byte[] { 0x6F, 8 });
                else
                {
                    w.Write((byte)0xE7);
                    w.Write((ushort)8000);
                    w.Write(collation);
                }
                BVarchar(w, lector.GetName(i));
            }
            long filas = 0;
            while (lector.Read())
            {
                filas++;
                w.Write((byte)0xD1);
                for (int i = 0; i < columnas; i++)
                {
                    bool nulo = lector.IsDBNull(i);
                    if (tipos[i] == 'i')
                    {
                        w.Write((byte)(nulo ? 0 : 4));
                        if (!nulo) w.Write(lector.GetInt32(i));
                    }
                    else if (tipos[i] == 'f')
                    {
                        w.Write((byte)(nulo ? 0 : 8));
                        if (nulo) continue;
                        DateTime fecha = lector.GetDateTime(i);
                        w.Write((fecha.Date - base1900).Days);
                        w.Write((uint)Math.Round(fecha.TimeOfDay.Ticks * 3 / 100000.0));
                    }
                    else if (nulo) w.Write((ushort)0xFFFF);
                    else
                    {
                        byte[] texto = Encoding.Unicode.GetBytes(Convert.ToString(lector.GetValue(i), CultureInfo.InvariantCulture));
                        w.Write((ushort)texto.Length);
                        w.Write(texto);
                    }
                }
            }
            Done(w, 0x11, filas); // DONE_MORE | DONE_COUNT
        }

        static void Token(BinaryWriter w, byte tipo, Action<BinaryWriter> cuerpo)
        {
            var datos = new MemoryStream();
            cuerpo(new BinaryWriter(datos));
            w.Write(tipo);
            w.Write((ushort)datos.Length);
            w.Write(datos.ToArray());
        }

        static void EnvChange(BinaryWriter w, byte tipo, byte[] nuevo, byte[] anterior)
        {
            Token(w, 0xE3, t =>
            {
                t.Write(tipo);
                t.Write((byte)nuevo.Length);
                t.Write(nuevo);
                t.Write((byte)anterior.Length);
                t.Write(anterior);
            });
        }

        static void Done(BinaryWriter w, ushort estado, long filas)
        {
            w.Write((byte)0xFD);
            w.Write(estado);
            w.Write((ushort)0);
            w.Write(filas);
        }

        static void BVarchar(BinaryWriter w, string texto)
        {
            w.Write((byte)texto.Length);
            w.Write(Encoding.Unicode.GetBytes(texto));
        }
    }
}
