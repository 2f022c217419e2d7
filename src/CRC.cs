using System;

namespace BRAMEDEX
{
    /// <summary>
    /// Checksums shared with the machine's firmware.
    /// CalcCRC16: CRC-16/CCITT-FALSE (polynomial 0x1021, initial value 0xFFFF, not reflected,
    /// no final XOR), used on R_DATA blocks.
    /// CalcCRC32: CRC-32 of IEEE 802.3 (reflected polynomial 0xEDB88320, final complement) with the
    /// seed as the initial register value; a seed of 0xFFFFFFFF gives the standard CRC-32.
    /// CalcChecksum32: 32-bit additive checksum (seed plus every byte), so a set of names gives
    /// the same total in any order.
    /// </summary>
    public static class CRC
    {
        private static readonly uint[] _crc32Table = CreateCRC32Table();

        private static uint[] CreateCRC32Table()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = ((c & 1) != 0) ? (0xEDB88320u ^ (c >> 1)) : (c >> 1);
                table[i] = c;
            }
            return table;
        }

        public static ushort CalcCRC16(ref byte[] data, int offset, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + len; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int k = 0; k < 8; k++)
                    crc = ((crc & 0x8000) != 0) ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        public static uint CalcCRC32(byte[] data, int offset, int len, uint seed)
        {
            uint crc = seed;
            for (int i = offset; i < offset + len; i++)
                crc = _crc32Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }

        public static uint CalcChecksum32(byte[] data, int offset, int len, uint seed)
        {
            uint sum = seed;
            for (int i = offset; i < offset + len; i++)
                sum += data[i];
            return sum;
        }
    }
}
