/*
 * Every reader and writer goes through getBytes, which copies a slice and reverses it when swap is
 * set; the numeric methods always reverse, turning the device's most-significant-first bytes into
 * BitConverter's host order. Writers take the buffer by ref and enlarge it with Array.Resize when
 * a field reaches past its end, so callers must go on using the array reference returned through
 * ref. Readers never enlarge and throw when the field lies outside the buffer. Strings are read up
 * to the first zero byte and written with a fixed byte count.
 */
using System;
using System.Text;
using System.Linq;

namespace TalriTra
{
    /// <summary>
    /// Diese Klasse enthält Methoden zum Lesen und Schreiben der Datenstrukturen aus den Datenbytes, die Busteilnehmer im Datagrammtransport
    /// schicken oder erwarten. Dabei muss man sich mit zwei Problemen auseinandersetzen: 1. Byteorder oder auf deutsch Endianness und
    /// 2. Textzeichen. Zahlenwerte werden beim Lesen und Schreiben immer byteweise geswappt, Strings werden nicht geswappt.
    /// Wenn die Daten in die Klassenvariablen kommen, müssen sie nicht mehr geswappt werden. Textdaten werden
    /// von CodePage 850 (im Gerät) in CodePage 1252 umcodiert und umgekehrt.
    /// </summary>
    static public class GarnenoData
    {
        static public byte[] getBytes(byte[] b, int offset, int count, bool swap)
        {
            // Both arrays are new, so the caller's buffer is never modified. Example: b = 1 2 3 4,
            // offset 1, count 2, swap gives 3 2.
            byte[] temp = new byte[count];
            byte[] res = new byte[count];
            // Throws when offset + count exceeds the source length.
            Array.Copy(b, offset, temp, 0, count);
            if (swap)
            {
                int i = 0;
                foreach (byte j in temp)
                {
                    res[count - i - 1] = j;
                    i = i + 1;
                }
                return res;
            }
            else
                return temp;
        }

        static public byte[] rBytes(byte[] data, int offset, int count, bool swap)
        {
            return GarnenoData.getBytes(data, offset, count, swap);
        }

        static public void wBytes(ref byte[] data, byte[] b, int offset, bool swap)
        {
            // The buffer only grows, never shrinks; added bytes are zero.
            if (data.Length < offset + b.Length)
                Array.Resize<byte>(ref data, offset + b.Length);
            // With swap the whole of b is reversed as one value before copying.
            b = GarnenoData.getBytes(b, 0, b.Length, swap);
            Array.Copy(b, 0, data, offset, b.Length);
        }

        static public byte rByte(byte[] data, UInt16 offset)
        {
            return data[offset];
        }

        static public void wByte(ref byte[] data, byte w, UInt16 offset)
        {
            if (data.Length < offset + 1)
                Array.Resize<byte>(ref data, offset + 1);
            data[offset] = w;
        }

        static public UInt16 rUInt16(byte[] data, UInt16 offset)
        {
            byte[] b = GarnenoData.getBytes(data, offset, 2, true);
            return BitConverter.ToUInt16(b, 0);
        }

        static public void wUInt16(ref byte[] data, UInt16 w, UInt16 offset)
        {
            // Example: 0x1234 at offset 0 gives data[0] = 0x12, data[1] = 0x34.
            byte[] b = BitConverter.GetBytes(w);
            b = GarnenoData.getBytes(b, 0, 2, true);
            if (data.Length < offset + b.Length)
                Array.Resize<byte>(ref data, offset + b.Length);
            b.CopyTo(data, offset);
        }

        static public UInt32 rUInt32(byte[] data, UInt16 offset)
        {
            byte[] b = GarnenoData.getBytes(data, offset, 4, true);
            return BitConverter.ToUInt32(b, 0);
        }

        static public void wUInt32(ref byte[] data, UInt32 w, UInt16 offset)
        {
            byte[] b = BitConverter.GetBytes(w);
            b = GarnenoData.getBytes(b, 0, 4, true);
            if (data.Length < offset + b.Length)
                Array.Resize<byte>(ref data, offset + b.Length);
            b.CopyTo(data, offset);
        }

        static public float rSingle(byte[] data, UInt16 Offset)
        {
            // The reversal applies to the raw IEEE 754 bits, like the integer readers.
            byte[] b = GarnenoData.getBytes(data, Offset, 4, true);
            return BitConverter.ToSingle(b, 0);
        }

        static public void wSingle(ref byte[] data, float w, UInt16 offset)
        {
            byte[] b = BitConverter.GetBytes(w);
            b = GarnenoData.getBytes(b, 0, 4, true);
            if (data.Length < offset + b.Length)
                Array.Resize<byte>(ref data, offset + b.Length);
            b.CopyTo(data, offset);
        }

        static public double rDouble(byte[] data, UInt16 Offset)
        {
            byte[] b = GarnenoData.getBytes(data, Offset, 8, true);
            return BitConverter.ToDouble(b, 0);
        }

        static public void wDouble(ref byte[] data, Double w, UInt16 offset)
        {
            byte[] b = BitConverter.GetBytes(w);
            b = GarnenoData.getBytes(b, 0, 8, true);
            if (data.Length < offset + b.Length)
                Array.Resize<byte>(ref data, offset + b.Length);
            b.CopyTo(data, offset);
        }

        static public string rString(byte[] data, UInt16 Offset, UInt16 count, bool convert)
        {
            byte[] ascii = GarnenoData.getBytes(data, Offset, count, false);
            // Conversion between these single-byte code pages keeps the byte count, so count still
            // bounds the text.
            if (convert)
                ascii = Encoding.Convert(Encoding.GetEncoding(850), Encoding.GetEncoding(1252), ascii);
            StringBuilder temp = new StringBuilder();
            temp.Length = 0;
            foreach (byte b in ascii)
            {
                // A zero byte ends the text; without one all count bytes are used.
                if (b == 0) break;
                // Each byte becomes the character with the same numeric value.
                temp.Append((Char)b);
            }
            return temp.ToString();
        }

        static public string rString(byte[] data, UInt16 Offset, UInt16 count)
        {
            return GarnenoData.rString(data, Offset, count, true);
        }

        static public string rString(byte[] data)
        {
            // Reads the whole buffer with conversion, stopping at the first zero byte.
            return GarnenoData.rString(data, 0, (UInt16)data.Length);
        }

        static public string rString(byte[] data, bool convert)
        {
            return GarnenoData.rString(data, 0, (UInt16)data.Length, convert);
        }

        /// <summary>
        ///  Schreibt einen String mit fester Länge ab Offset in die Daten, optional umcodiert von CodePage 1252 nach 850.
        /// </summary>
        /// <param name="data">Zielpuffer</param>
        /// <param name="s">zu schreibender Text</param>
        /// <param name="Offset">Startposition im Puffer</param>
        /// <param name="Anzahl">Anzahl der zu schreibenden Bytes</param>
        /// <param name="convert">Umcodierung nach CodePage 850</param>
        static public void wString(ref byte[] data, string s, UInt16 Offset, int Anzahl, bool convert)
        {
            byte[] ascii = System.Text.Encoding.GetEncoding(1252).GetBytes(s);
            // Pads with zero bytes or cuts the text to exactly Anzahl bytes, e.g. "AB" with Anzahl
            // 4 gives 41 42 00 00. This happens before the code page conversion.
            Array.Resize<byte>(ref ascii, Anzahl);
            if (convert)
                ascii = Encoding.Convert(Encoding.GetEncoding(1252), Encoding.GetEncoding(850), ascii);
            // Any bytes already beyond Offset + Anzahl stay unchanged.
            if (data.Length < Offset + ascii.Length)
                Array.Resize<byte>(ref data, Offset + ascii.Length);
            ascii.CopyTo(data, Offset);
        }

        static public void wString(ref byte[] data, string s, UInt16 Offset, bool convert)
        {
            // Uses the character count as the byte count, so no terminating zero is written.
            GarnenoData.wString(ref data, s, Offset, s.Length, convert);
        }

        static public void wString(ref byte[] data, string s, UInt16 Offset, int Anzahl)
        {
            GarnenoData.wString(ref data, s, Offset, Anzahl, true);
        }

        static public void wString(ref byte[] data, string s, UInt16 Offset)
        {
            GarnenoData.wString(ref data, s, Offset, s.Length, true);
        }
    }
}
