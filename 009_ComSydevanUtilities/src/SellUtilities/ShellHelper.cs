/*
 * Splits a pointer-sized value into 16-bit halves. HiWord shifts its low 32 bits right by 16, and
 * LoWord masks the lowest 16 bits.
 */
using System;

namespace Com.Sydevan.Utilities.SellUtilities
{
    static class ShellHelper
    {
        /// <summary>
        /// Gets the HI word.
        /// </summary>
        /// <param name="ptr">The PTR.</param>
        public static uint HiWord(IntPtr ptr)
        {
            // For 0x12345678, HiWord gives 0x1234 and LoWord gives 0x5678. When bit 31 is set, the
            // shifted value is returned without the 0xffff mask.
            if (((int)ptr & 0x80000000) == 0x80000000)
                return ((uint)ptr >> 16);
            else
                return ((uint)ptr >> 16) & 0xffff;
        }

        /// <summary>
        /// Gets the LO word.
        /// </summary>
        /// <param name="ptr">The PTR.</param>
        public static uint LoWord(IntPtr ptr)
        {
            return (uint)ptr & 0xffff;
        }


    }
}
