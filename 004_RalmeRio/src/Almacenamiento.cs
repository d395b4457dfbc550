/*
 * Keeps a MemoryStream's bytes inside the active AutoCAD drawing and reads them back, grouped
 * under a module key. Guardar first erases that module's existing entries, then cuts the bytes
 * into 33000-byte chunks, Base64-encodes each one and stores it through CustomDictionary under the
 * keys "0", "1", and so on. Recuperar joins those values in key order, checks that the result is
 * Base64 and rebuilds a stream from it. The erase methods lock the active document and work inside
 * a transaction on the working database. CrearArchivo writes a stream to a .db file on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dreambuild.AutoCAD.Internal;
using System.Linq;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcadHost = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices;

namespace RalmeRio
{
    public static class Almacenamiento
    {
        #region Metodo guardar
        public static void Guardar(MemoryStream stream, string Tipo)
        {
            if (stream == null)
            {
                return;
            }
            // Old chunks are erased first because a shorter new payload would otherwise leave
            // higher-numbered chunks behind, and Recuperar would append them.
            EliminarModuloDiccionarios(Tipo);

            byte[] x1 = MemoryStreamToByteArray(stream);

            var ChunksList = new List<byte[]>();

            // For example, 70000 bytes give chunks of 33000, 33000 and 4000 bytes. An empty stream
            // gives null, so nothing is stored, but the old entries have already been erased.
            ChunksList = DividirElByteArray(x1, 33000)?.ToList();

            if (ChunksList != null)
            {
                for (int i = 0; i < ChunksList.Count(); i++)
                {
                    // Keys are the chunk index as a decimal string, and Recuperar depends on this
                    // numbering having no gaps from 0.
                    CustomDictionary.SetValue(Tipo, i.ToString(), Convert.ToBase64String(ChunksList.ElementAt(i)));
                }
            }
        }

        internal static byte[] MemoryStreamToByteArray(MemoryStream temp)
        {
            byte[] retVal = new byte[temp.Length];
            using (var Stream = new MemoryStream())
            {
                // Seeking to the start means the whole stream is copied, whatever its current
                // position.
                temp.Seek(0, System.IO.SeekOrigin.Begin);
                temp.CopyTo(Stream);
                retVal = Stream.ToArray();
            }
            return retVal;
        }

    
        private static byte[][] DividirElByteArray(byte[] buffer, int blockSize)
        {
            if (buffer.Length != 0)
            {
                // This is ceiling division: (70000 + 32999) / 33000 = 3 blocks.
                byte[][] blocks = new byte[(buffer.Length + blockSize - 1) / blockSize][];
                for (int i = 0, pos = 0; i < blocks.Length; i++, pos += blockSize)
                {
                    // Only the last block can be shorter. With 70000 bytes it holds 70000 - 66000
                    // = 4000 bytes.
                    blocks[i] = new byte[Math.Min(blockSize, buffer.Length - pos)];

                    Array.Copy(buffer, pos, blocks[i], 0, blocks[i].Length);
                }
                return blocks;
            }
            return null;
        }
        #endregion
        #region Metodo Recuperar
        public static MemoryStream Recuperar(string Tipo)
        {
            MemoryStream t = new MemoryStream();
            string y1 = string.Empty;
            // Values are read by index from 0 to count - 1, so a missing index would break the
            // join.
            for (int i = 0; i < CustomDictionary.GetEntryNames(Tipo).Count(); i++)
            {
                y1 += CustomDictionary.GetValue(Tipo, i.ToString());
            }
            // Joining the Base64 text of each chunk gives valid Base64 because every chunk but the
            // last is 33000 bytes. That is a multiple of 3, so padding can only appear at the very
            // end.
            if (y1 != string.Empty && y1.IsBase64())
            {
                byte[] dataByte = Convert.FromBase64String(y1);
                t = new MemoryStream();
                // After Write the stream's position is at its end, so readers must rewind it, as
                // CrearArchivo does.
                t.Write(dataByte,0,dataByte.Length);
                return t;
            }
            return null;
        }
        #endregion
        #region Metodo Validador de Base 64
        public static bool IsBase64(this string base64String)
        {
            // These cheap checks run before the decode. The whitespace checks are needed because
            // Convert.FromBase64String would otherwise accept whitespace.
            if (!string.IsNullOrEmpty(base64String)
                && base64String.Length % 4 == 0
                && !base64String.Contains(" ") && !base64String.Contains("\t") && !base64String.Contains("\r") && !base64String.Contains("\n"))
            {
                try
                {
                    Convert.FromBase64String(base64String);
                    return true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }
        #endregion
        #region Eliminar types
        public static void EliminarTodoDiccionarios()
        {
            using (var docLock = AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (var tr = AcadHost.WorkingDatabase.TransactionManager.StartTransaction())
                {
                    var i1 = tr.GetObject(AcadHost.WorkingDatabase.NamedObjectsDictionaryId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.DBDictionary;
                    // This erases the whole ProgramaPrincipal sub-dictionary, which removes the
                    // data of every module at once.
                    if (i1.Contains(GALDANEXCommon.Variables.ProgramaPrincipal))
                    {
                        var i2 = tr.GetObject(i1.GetAt(GALDANEXCommon.Variables.ProgramaPrincipal), Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.DBDictionary;
                        i2.Erase();
                    }
                    tr.Commit();
                }
            }
        }
        public static void EliminarModuloDiccionarios(string NombreModulo)
        {
            using (var docLock = AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (var tr = AcadHost.WorkingDatabase.TransactionManager.StartTransaction())
                {
                    var i1 = tr.GetObject(AcadHost.WorkingDatabase.NamedObjectsDictionaryId, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.DBDictionary;
                    if (!i1.Contains(GALDANEXCommon.Variables.ProgramaPrincipal))
                    {
                        // Returning here disposes the transaction without committing it, which
                        // loses nothing because nothing was changed.
                        return;
                    }
                    var i2 = tr.GetObject(i1.GetAt(GALDANEXCommon.Variables.ProgramaPrincipal), Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.DBDictionary;

                    foreach (var i3 in i2)
                    {
                        // Only the entry whose key matches the module name is erased. It is opened
                        // for read and then upgraded to write.
                        if (i3.m_key == NombreModulo)
                        {

                                var i4 = tr.GetObject(i3.m_value, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.DBDictionary;
                                i4.UpgradeOpen();
                                i4.Erase();
                        }
                        

                    }

                    tr.Commit();
                }
            }
        }
        #endregion
        #region Creacion de archivo
        public static void CrearArchivo(MemoryStream temp, string Nombre)
        {
            // Rewinding makes sure the whole stream is written, including a stream from Recuperar,
            // whose position is at its end.
            temp.Position = 0;


            // FileMode.Create overwrites any existing file. The relative name resolves against the
            // current directory, and the full path is then printed.
            using (FileStream fileStream = new FileStream($"{Nombre}.db", FileMode.Create))
            {
                temp.CopyTo(fileStream);
                fileStream.Flush();
                AcadApp.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\nDir: "+fileStream.Name);
            }
        }
        #endregion
    }
}
