/*
 * Static helpers that read a directory path from a registry value, convert between Int64 and 5- or
 * 6-byte integers stored most significant byte first, handle a 6-byte layout whose two parts are
 * swapped separately, format and extract serial numbers, and round a type number down to its
 * class. The methods share no state beyond the two constants and can be called in any order.
 * Byte-array conversions assume BitConverter's little-endian host order.
 */
using System;
using Microsoft.Win32;

namespace TalriTra
{
    public static class FTools
    {
        /// <summary>
        /// The leading zero does not make this octal in C#, so the value is 25.
        /// </summary>
        public const int GeräteKlassenBereich_TypNr_0_999 = 025;
        public const int GeräteKlassenBereich_TypNr_1000_9999 = 500;
        /// <summary>
        /// Liefert Das Systemverzeichnis aus der Registry
        /// </summary>
        public static String GetSystempfad()
        {
            // Returns String.Empty when the key is missing, but null when the key exists without
            // the value, since GetValue returns null for an absent name.
            RegistryKey pfade = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GARNENO\\SYSTEM");
            if (pfade != null)
                return (String)pfade.GetValue("SYSTEMDIR");
            return String.Empty;
        }

        public static Int64 Int40ToInt64(Byte[] B)
        {
            // T is filled least significant byte first. Example: B = FF FF FF FF FE gives FE FF FF
            // FF FF, sign-extended to -2.
            Byte[] T = new Byte[8];

            for (Int32 Ins = 0; Ins <= 4; Ins++)
                T[4 - Ins] = B[Ins];
            // Bit 39 is the sign bit of the 40-bit value; the upper three bytes are set to 0xFF to
            // keep negative numbers negative.
            if ((T[4] & 0x80) > 0)
                for (Int32 Ins = 5; Ins <= 7; Ins++)
                    T[Ins] = 0xFF;
            return BitConverter.ToInt64(T, 0);
        }

        public static Byte[] Int64ToInt40(Int64 I64)
        {
            Byte[] T = new Byte[5];
            // Only the low five bytes are kept, so values outside the signed 40-bit range lose
            // their upper bits.
            Byte[] I = BitConverter.GetBytes(I64);
            for (Int32 Ins = 0; Ins <= 4; Ins++)
                T[Ins] = I[4 - Ins];
            return T;
        }
        /// <summary>
        /// Korrigiert einen irgendwitzig zwischen 32 und 64 Bit liegenden Wert vorzeichenrichtig auf 40 Bit
        /// </summary>
        public static Int64 Int64KorrInt40(Int64 Ikorr)
        {
            // Keeps bits 0..39 and sign-extends from bit 39, e.g. 0x80_0000_0000 becomes
            // -0x80_0000_0000, while 0x1_00_0000_0005 becomes 5.
            Byte[] T = BitConverter.GetBytes(Ikorr);
            if ((T[4] & 0x80) > 0)
                for (Int32 Ins = 5; Ins <= 7; Ins++)
                    T[Ins] = 0xFF;
            else
                for (Int32 Ins = 5; Ins <= 7; Ins++)
                    T[Ins] = 0x00;
            return BitConverter.ToInt64(T, 0);
        }

        public static Int64 Int48ToInt64(Byte[] B)
        {
            Byte[] T = new Byte[8];

            for (Int32 Ins = 0; Ins <= 5; Ins++)
                T[5 - Ins] = B[Ins];
            // Sign extension from bit 47, the same rule as the 40-bit reader.
            if ((T[5] & 0x80) > 0)
                for (Int32 Ins = 6; Ins <= 7; Ins++)
                    T[Ins] = 0xFF;
            return BitConverter.ToInt64(T, 0);
        }

        public static Byte[] Int64ToInt48(Int64 I64)
        {
            Byte[] T = BitConverter.GetBytes(I64);
            Byte[] I = new Byte[6];

            for (Int32 Ins = 0; Ins <= 5; Ins++)
                I[Ins] = T[5 - Ins];
            return I;
        }
        public static Int64 EML48ToInt64(Byte[] B)
        {
            Byte[] T = new Byte[8];

            // The first four bytes form the low 32 bits and the last two bytes bits 32..47, each
            // part most significant byte first; the result is never negative. Example: 00 00 00 01
            // 00 02 gives 1 + 2*2^32.
            T[3] = B[0];
            T[2] = B[1];
            T[1] = B[2];
            T[0] = B[3];
            T[5] = B[4];
            T[4] = B[5];
            // 3 2 1 0 5 4
            return BitConverter.ToInt64(T, 0);
        }

        public static Byte[] Int64ToEML48(Int64 I64)
        {
            Byte[] T = BitConverter.GetBytes(I64);
            Byte[] I = new Byte[6];

            // Exact inverse of EML48ToInt64; bytes 6 and 7 of the input are dropped.
            I[0] = T[3];
            I[1] = T[2];
            I[2] = T[1];
            I[3] = T[0];
            I[4] = T[5];
            I[5] = T[4];
            return I;
        }
        /// <summary>
        /// Formatiert eine Seriennummer (string) von z.B. "456" auf "000456"
        /// </summary>
        public static String FormatSerNr(String sSerNr)
        {
            UInt16 SerNr;
            // Only strings parsing to 0..65535 are padded; "70000" or non-numeric text is returned
            // unchanged.
            if (UInt16.TryParse(sSerNr, out SerNr))
                return SerNr.ToString("000000");
            return sSerNr;
        }

        public static UInt32 GetSerNrFromIdenStr(String IdentString)
        {
            UInt32 SerNr;
            // Everything from index 13 on must be the number; Substring throws when the string is
            // shorter than 13 characters, and exactly 13 characters gives an empty string and so
            // 0.
            if (UInt32.TryParse(IdentString.Substring(13), out SerNr))
                return SerNr;
            return 0;
        }

        public static UInt16 GetTypKlasseFromTypNr(UInt16 TypNr)
        {
            // Integer division rounds down to a multiple of 25, e.g. TypNr 137 gives 5 * 25 = 125.
            return (UInt16)((TypNr / GeräteKlassenBereich_TypNr_0_999) * GeräteKlassenBereich_TypNr_0_999);
        }
    }
}
