/*
 * Unit tests for GarnenoData's buffer readers and writers, covering raw blocks with optional
 * reversal, big-endian numbers and strings in code page 850. They show that writers grow the
 * buffer when needed, zero-fill any gap, and leave bytes outside the written field unchanged.
 */
using System;
using Xunit;

namespace TalriTra.Tests
{
    public class GarnenoDataTests
    {
        [Fact]
        public void Bytebloecke_mitUndOhneSwap()
        {
            Byte[] Daten = new Byte[] { 9, 8, 7, 6, 5, 4 };
            Assert.Equal(new Byte[] { 8, 7 }, GarnenoData.getBytes(Daten, 1, 2, false));
            // With swap set to true, bytes 8, 7 come back reversed.
            Assert.Equal(new Byte[] { 7, 8 }, GarnenoData.rBytes(Daten, 1, 2, true));

            // Writing at offset 4 overwrites 5 and 4 and appends one byte, which grows the array
            // to 7.
            GarnenoData.wBytes(ref Daten, new Byte[] { 1, 2, 3 }, 4, false);
            Assert.Equal(new Byte[] { 9, 8, 7, 6, 1, 2, 3 }, Daten);
            // Offset 8 lies past the end, so index 7 is filled with zero, and swap stores the
            // block reversed as 3, 2, 1.
            GarnenoData.wBytes(ref Daten, new Byte[] { 1, 2, 3 }, 8, true);
            Assert.Equal(new Byte[] { 9, 8, 7, 6, 1, 2, 3, 0, 3, 2, 1 }, Daten);
            Assert.Equal(new Byte[] { 1, 2, 3 }, GarnenoData.rBytes(Daten, 8, 3, true));
        }

        [Fact]
        public void Zahlen_bigEndian_FeldNachFeld()
        {
            Byte[] Daten = new Byte[0];
            GarnenoData.wByte(ref Daten, 0xAB, 0);
            GarnenoData.wUInt16(ref Daten, 0x1234, 1);
            GarnenoData.wUInt32(ref Daten, 0x89ABCDEF, 3);
            // 1.5f is the IEEE single 3F C0 00 00, and -2.25 is the double C0 02 followed by six
            // zero bytes.
            GarnenoData.wSingle(ref Daten, 1.5f, 7);
            GarnenoData.wDouble(ref Daten, -2.25, 11);
            Assert.Equal("AB-12-34-89-AB-CD-EF-3F-C0-00-00-C0-02-00-00-00-00-00-00", BitConverter.ToString(Daten));

            Assert.Equal(0xAB, GarnenoData.rByte(Daten, 0));
            Assert.Equal(0x1234, GarnenoData.rUInt16(Daten, 1));
            Assert.Equal(0x89ABCDEF, GarnenoData.rUInt32(Daten, 3));
            Assert.Equal(1.5f, GarnenoData.rSingle(Daten, 7));
            Assert.Equal(-2.25, GarnenoData.rDouble(Daten, 11));

            // Schreiben mitten in einen längeren Puffer lässt die folgenden Felder stehen
            GarnenoData.wDouble(ref Daten, 0.5, 0);
            GarnenoData.wSingle(ref Daten, -1.5f, 7);
            GarnenoData.wUInt32(ref Daten, 0x04050607, 3);
            GarnenoData.wUInt16(ref Daten, 0x0203, 1);
            GarnenoData.wString(ref Daten, "A", 0, 1);
            // Byte 11 replaces C0, the first byte of -2.25, and the 02 00 bytes after it stay.
            GarnenoData.wByte(ref Daten, 0x2A, 11);
            Assert.Equal("41-02-03-04-05-06-07-BF-C0-00-00-2A-02-00-00-00-00-00-00", BitConverter.ToString(Daten));
        }

        [Fact]
        public void Strings_CodePage850_mitNullenGefuellt()
        {
            Byte[] Daten = new Byte[] { 0x55 };
            // Ö is 0x99 in code page 850, and the two unused bytes of the four-byte field become
            // zeros.
            GarnenoData.wString(ref Daten, "Öl", 1, 4);
            Assert.Equal("55-99-6C-00-00", BitConverter.ToString(Daten));
            // Without a length the text takes exactly one byte per character, and with false Ö is
            // stored as D6.
            GarnenoData.wString(ref Daten, "Öl", 5, false);
            Assert.Equal("D6-6C", BitConverter.ToString(Daten, 5));
            // The six bytes span 99 6C 00 00 D6 6C, but the result stops at the zeros, so D6 6C
            // does not appear.
            Assert.Equal("Öl", GarnenoData.rString(Daten, 1, 6));
            Assert.Equal("Öl", GarnenoData.rString(Daten, 5, 2, false));
        }
    }
}
