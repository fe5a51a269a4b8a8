/*
 * Unit tests that pin down FTools. They cover the registry lookup of the system directory and
 * Int64 conversion to and from signed 40- and 48-bit big-endian byte arrays. They also cover the
 * EML48 byte order, serial-number formatting and parsing, and the mapping from a type number to
 * its class.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace TalriTra.Tests
{
    public class FToolsTests
    {
        [Fact]
        public void GetSystempfad_liestSYSTEMDIR_oderLeer()
        {
            // Monos Registry in einen frischen Ordner legen, nie in die des Rechners
            String Ordner = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Ordner);
            // The folder is new, so the key is absent, and the result is an empty string rather
            // than an exception.
            Assert.Equal(String.Empty, FTools.GetSystempfad());
            // GetSystempfad reads the value SYSTEMDIR under HKLM\SOFTWARE\GARNENO\SYSTEM.
            Registry.LocalMachine.CreateSubKey("SOFTWARE\\GARNENO\\SYSTEM").SetValue("SYSTEMDIR", "/opt/garneno");
            Assert.Equal("/opt/garneno", FTools.GetSystempfad());
            Directory.Delete(Ordner, true);
        }

        [Fact]
        public void Int40_HinUndZurueck_mitVorzeichen()
        {
            Assert.Equal("01-23-45-67-89", BitConverter.ToString(FTools.Int64ToInt40(0x0123456789)));
            Assert.Equal(0x0123456789, FTools.Int40ToInt64(new Byte[] { 0x01, 0x23, 0x45, 0x67, 0x89 }));
            // Bit 39 is set, so the value is sign-extended: 0xFFFFFFFFFE − 2^40 = −2.
            Assert.Equal(-2, FTools.Int40ToInt64(new Byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFE }));
        }

        [Fact]
        public void Int64KorrInt40_Bit39entscheidetVorzeichen()
        {
            // 0xFFFFFFFFFF has bit 39 set and gives −1. In 0x7A7FFFFFFFFF the bits above bit 39
            // (0x7A) are dropped and bit 39 is clear, which leaves 0x7FFFFFFFFF.
            Assert.Equal(-1, FTools.Int64KorrInt40(0x00FFFFFFFFFF));
            Assert.Equal(0x7FFFFFFFFF, FTools.Int64KorrInt40(0x7A7FFFFFFFFF));
        }

        [Fact]
        public void Int48_HinUndZurueck_mitVorzeichen()
        {
            Assert.Equal("11-22-33-44-55-66", BitConverter.ToString(FTools.Int64ToInt48(0x112233445566)));
            Assert.Equal(0x112233445566, FTools.Int48ToInt64(new Byte[] { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66 }));
            Assert.Equal(-3, FTools.Int48ToInt64(FTools.Int64ToInt48(-3)));
        }

        [Fact]
        public void EML48_Byteorder_3_2_1_0_5_4()
        {
            // The low four bytes (33 44 55 66) come first, then the high two (11 22).
            Assert.Equal("33-44-55-66-11-22", BitConverter.ToString(FTools.Int64ToEML48(0x112233445566)));
            Assert.Equal(0x112233445566, FTools.EML48ToInt64(new Byte[] { 0x33, 0x44, 0x55, 0x66, 0x11, 0x22 }));
        }

        [Fact]
        public void FormatSerNr_fuelltMitNullen_keineZahlBleibt()
        {
            Assert.Equal("000456", FTools.FormatSerNr("456"));
            Assert.Equal("A456", FTools.FormatSerNr("A456"));
        }

        [Fact]
        public void GetSerNrFromIdenStr_ZahlNach13Zeichen_sonst0()
        {
            // The number starts after the 13-character prefix "GARNENO-0137-", and a non-numeric
            // tail yields 0.
            Assert.Equal(4711u, FTools.GetSerNrFromIdenStr("GARNENO-0137-4711"));
            Assert.Equal(0u, FTools.GetSerNrFromIdenStr("GARNENO-0137-X711"));
        }

        [Fact]
        public void GetTypKlasseFromTypNr_rundetAufKlasseAb()
        {
            Assert.Equal((UInt16)125, FTools.GetTypKlasseFromTypNr(137));
        }
    }
}
