/*
 * Imitates a machine link for device tests: each written command queues reply lines for ReadLine
 * and sets up a raw block for ReadBlock. Replies that should change between calls can be queued
 * per command in Once, and every command sent is kept in Sent for later checks.
 */
using System;
using System.Collections.Generic;

namespace BRAMEDEX.Tests
{
    /// <summary>
    /// A comms link whose machine answers each command from a script: reply lines, then an
    /// optional raw block.
    /// </summary>
    public class ScriptedComms : CommsInterface
    {
        /// <summary>
        /// Lines queued each time the command is written, unless Once has a reply left for it.
        /// </summary>
        public readonly Dictionary<string, string[]> Replies = new Dictionary<string, string[]>();
        /// <summary>
        /// Raw bytes read back after the command; a command with no entry leaves an empty block.
        /// </summary>
        public readonly Dictionary<string, byte[]> Blocks = new Dictionary<string, byte[]>();
        public readonly List<string> Sent = new List<string>();
        /// <summary>
        /// Reply lines not yet read; ReadLine returns null once this is empty.
        /// </summary>
        private readonly Queue<string> _lines = new Queue<string>();
        private byte[] _block = new byte[0];
        private int _blockPos;

        /// <summary>Replies given once each, in turn, before falling back to Replies.</summary>
        public readonly Dictionary<string, Queue<string>> Once = new Dictionary<string, Queue<string>>();

        /// <summary>
        /// A later call for the same command replaces its lines.
        /// </summary>
        public void Reply(string command, params string[] lines) { Replies[command] = lines; }

        public override bool Connect(string[] connectionDetails) { return true; }
        public override void Disconnect() { }
        public override bool IsConnected() { return true; }
        public override void ClearReceiveBuffer() { _lines.Clear(); }

        public override bool WriteLine(string str)
        {
            Sent.Add(str);
            string[] lines;
            Queue<string> once;
            // Once gives one line per write; when its queue runs dry the command falls back to
            // Replies, and an unknown command queues nothing.
            if (Once.TryGetValue(str, out once) && once.Count > 0) _lines.Enqueue(once.Dequeue());
            else if (Replies.TryGetValue(str, out lines)) foreach (string l in lines) _lines.Enqueue(l);
            byte[] block;
            // Each write replaces the block and restarts reading at its first byte, so bytes left
            // unread from the last command are dropped.
            _block = Blocks.TryGetValue(str, out block) ? block : new byte[0];
            _blockPos = 0;
            return true;
        }

        public override string ReadLine() { return _lines.Count > 0 ? _lines.Dequeue() : null; }

        public override int ReadBlock(ref byte[] rxBlock, int offset, ushort len)
        {
            // Copies at most len bytes and returns how many, 0 once the block is used up; with 10
            // bytes and len 8 the reads return 8, then 2, then 0.
            int n = Math.Min(len, _block.Length - _blockPos);
            Array.Copy(_block, _blockPos, rxBlock, offset, n);
            _blockPos += n;
            return n;
        }

        /// <summary>An R_DATA block: AA 55, the payload, CRC16 big-endian.</summary>
        public static byte[] DataBlock(byte[] payload)
        {
            // Two header bytes, the payload and two CRC bytes: a 3-byte payload gives a 7-byte
            // block.
            byte[] block = new byte[payload.Length + 4];
            block[0] = 0xAA; block[1] = 0x55;
            Array.Copy(payload, 0, block, 2, payload.Length);
            // The CRC covers the header and the payload, not its own two bytes.
            ushort crc = CRC.CalcCRC16(ref block, 0, block.Length - 2);
            block[block.Length - 2] = (byte)(crc >> 8);
            block[block.Length - 1] = (byte)crc;
            return block;
        }
    }
}
