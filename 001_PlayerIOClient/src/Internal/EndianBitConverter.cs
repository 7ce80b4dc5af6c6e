/*
 * Converts numbers to and from byte arrays in the reverse of the platform's byte order, by
 * wrapping BitConverter and reversing the bytes. The writers reverse the fresh array that
 * BitConverter returns. The readers reverse the caller's bytes in place before reading them back,
 * so every read changes the source array.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
namespace PlayerIOClient.Internal
{
    class EndianBitConverter
    {
        /// <summary>
        /// On a little-endian host, BitConverter gives 01 00 00 00 for 1, and this returns 00 00 00
        /// 01.
        /// </summary>
        public static byte[] GetBytes(int value)
        {
            return swap(BitConverter.GetBytes(value), 4, 0);
        }
        public static byte[] GetBytes(uint value)
        {
            return swap(BitConverter.GetBytes(value), 4, 0);
        }
        public static byte[] GetBytes(long value)
        {
            return swap(BitConverter.GetBytes(value), 8, 0);
        }
        public static byte[] GetBytes(ushort value)
        {
            return swap(BitConverter.GetBytes(value), 2, 0);
        }
        public static byte[] GetBytes(ulong value)
        {
            return swap(BitConverter.GetBytes(value), 8, 0);
        }
        public static byte[] GetBytes(float value)
        {
            return swap(BitConverter.GetBytes(value), 4, 0);
        }
        public static byte[] GetBytes(double value)
        {
            return swap(BitConverter.GetBytes(value), 8, 0);
        }
        /// <summary>
        /// Reverses length bytes from startIndex, then reads four bytes at startIndex. For the read
        /// to see exactly the reversed bytes, length must match the size of the type.
        /// </summary>
        public static int ToInt32(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToInt32(swap(value, length, startIndex), startIndex);
        }
        public static uint ToUInt32(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToUInt32(swap(value, length, startIndex), startIndex);
        }
        public static long ToInt64(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToInt64(swap(value, length, startIndex), startIndex);
        }
        public static ulong ToUInt64(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToUInt64(swap(value, length, startIndex), startIndex);
        }
        public static float ToSingle(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToSingle(swap(value, length, startIndex), startIndex);
        }
        public static double ToDouble(byte[] value, int startIndex, int length)
        {
            return BitConverter.ToDouble(swap(value, length, startIndex), startIndex);
        }
        /// <summary>
        /// Array.Reverse works in place and the same array is returned, so no copy is made.
        /// </summary>
        static byte[] swap(byte[] input, int length, int startIndex)
        {
            Array.Reverse(input, startIndex, length);
            return input;
        }
    }
}
