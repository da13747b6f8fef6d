/*
 * Allocates and releases CoTaskMem native memory for interop: single structures copied in and out,
 * plain byte buffers, and arrays of fixed-size zeroed blocks. An array is handed out as the
 * address of a pinned managed IntPtr[] whose elements point at the blocks. A static dictionary
 * keeps each GCHandle keyed by that address, so DeleteNativeArray can free the blocks and unpin
 * the array. Each Create call needs its matching Delete.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LoggingFoot.Domain.Service
{
    public class NativeMemoryUtility
    {
        public static IntPtr CreateNativeStructure<STRUCTURE>(STRUCTURE structure) where STRUCTURE : struct
        {
            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(structure));
            // fDeleteOld is false because the new block holds no earlier data to release.
            Marshal.StructureToPtr(structure, ptr, false);
            return ptr;
        }

        public static void DeleteNativeStructure<STRUCTURE>(IntPtr structure) where STRUCTURE : struct
        {
            // Releases memory owned by marshaled fields, such as strings, before freeing the block
            // itself.
            Marshal.DestroyStructure(structure, typeof(STRUCTURE));
            Marshal.FreeCoTaskMem(structure);
        }

        public static STRUCTURE RevertNativeStructure<STRUCTURE>(IntPtr structure) where STRUCTURE : struct
        {
            return (STRUCTURE)Marshal.PtrToStructure(structure, typeof(STRUCTURE));
        }

        public static IntPtr CreateNativeBuffer(int num, int sizeofByte)
        {
            // The size is num times sizeofByte, for example 4 × 255 = 1020 bytes; the block is not
            // zeroed.
            return Marshal.AllocCoTaskMem(num * sizeofByte);
        }

        public static void DeleteNativeBuffer(IntPtr buffer)
        {
            Marshal.FreeCoTaskMem(buffer);
        }

        public static IntPtr CreateNativeArray(int num, int sizeofByte)
        {
            IntPtr[] ptrArray = new IntPtr[num];
            int size = sizeofByte;
            for (int i = 0; i < num; ++i)
            {
                ptrArray[i] = Marshal.AllocCoTaskMem(size);
                // When an allocation fails, IntPtr.Zero is returned and no handle is stored.
                if (ptrArray[i] == IntPtr.Zero)
                {
                    return IntPtr.Zero;
                }
                for (int j = 0; j < size; ++j)
                {
                    Marshal.WriteByte(ptrArray[i], j, 0);
                }
            }
            GCHandle gcHandle;
            // Pinning keeps the pointer array from moving, so its address stays valid for native
            // code until DeleteNativeArray.
            gcHandle = GCHandle.Alloc(ptrArray, GCHandleType.Pinned);
            IntPtr ptr = gcHandle.AddrOfPinnedObject();
            _dicGcHandle.Add(ptr, gcHandle);
            return ptr;
        }

        public static void DeleteNativeArray(IntPtr buffer, int num)
        {
            IntPtr[] ptrArray = new IntPtr[num];
            // num must equal the count used at creation, so that exactly those block pointers are
            // read back and freed.
            Marshal.Copy(buffer, ptrArray, 0, num);

            for (int i = 0; i < num; i++)
            {
                Marshal.FreeCoTaskMem(ptrArray[i]);
            }

            if (_dicGcHandle.ContainsKey(buffer) == true)
            {
                _dicGcHandle[buffer].Free();
                _dicGcHandle.Remove(buffer);
            }
        }

        /// <summary>
        /// Maps each pinned array address to its GCHandle; this static map is shared across all
        /// calls.
        /// </summary>
        private static Dictionary<IntPtr, GCHandle> _dicGcHandle = new Dictionary<IntPtr, GCHandle>();
    }
}
