/*
 * Demo that builds a byte datagram field by field through GarnenoData, prints it as hex, reads
 * each field back from the same offset, and prints the system directory taken from the registry.
 */
using System;

namespace TalriTra.Beispiel
{
    static public class Program
    {
        /// <summary>
        /// Baut ein kleines Datagramm mit Typnummer, Seriennummer, 40-Bit-Zähler und Name, liest es wieder aus
        /// und zeigt das Systemverzeichnis aus der Registry.
        /// </summary>
        static public void Main()
        {
            // Starting empty works because each write grows the array to the end of its field, so
            // it ends up 27 bytes long (11 + 16).
            byte[] Daten = new byte[0];
            GarnenoData.wUInt16(ref Daten, 137, 0);
            GarnenoData.wUInt32(ref Daten, 4711, 2);
            // -12345 becomes five big-endian two's-complement bytes at offsets 6 to 10, and false
            // stores them unswapped.
            GarnenoData.wBytes(ref Daten, FTools.Int64ToInt40(-12345), 6, false);
            // The seven characters fill a fixed 16-byte field, and the bytes after them are zeros.
            GarnenoData.wString(ref Daten, "Ölpumpe", 11, 16);
            Console.WriteLine("Datagramm:   " + BitConverter.ToString(Daten));

            UInt16 TypNr = GarnenoData.rUInt16(Daten, 0);
            // For 137 the tests expect class 125.
            Console.WriteLine("Typnummer:   " + TypNr + " (Klasse " + FTools.GetTypKlasseFromTypNr(TypNr) + ")");
            Console.WriteLine("Seriennr.:   " + FTools.FormatSerNr(GarnenoData.rUInt32(Daten, 2).ToString()));
            Console.WriteLine("Zähler:      " + FTools.Int40ToInt64(GarnenoData.rBytes(Daten, 6, 5, false)));
            Console.WriteLine("Name:        " + GarnenoData.rString(Daten, 11, 16));
            Console.WriteLine("Systempfad:  " + FTools.GetSystempfad());
        }
    }
}
