/*
 * Exposes the functions of the native ft_svr.dll server to managed code. The static LOGGING_
 * methods forward to private P/Invoke declarations, converting the port number and the
 * connection-ID list into native forms. Every call reports an FTCORE_RESULT, one enum that covers
 * success, event reasons and errors. StartProcess takes the callback as a raw pointer, and
 * RECEIVED_CALLBACK_FUNC and FTCORE_RECEIVED_DATA give a delegate type and a sequential struct
 * layout for handling its IntPtr argument. Sending builds a native array of ID strings with
 * NativeMemoryUtility and frees it after the call.
 */
using LoggingFoot.Domain.Service;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LoggingFoot.Domain.Service
{
    public class LoggingFootServerWrapper
    {
        private const string _DLL_NAME = "ft_svr.dll";
        /// <summary>
        /// Capacity of the StringBuilder that receives the version text, which is the room the
        /// native call gets to write into.
        /// </summary>
        private const int _VER_LEN = 260;

        /// <summary>
        /// Values must match the native return codes; 4 and 5 are not defined, and a native value
        /// outside these members still converts, to an unnamed enum value.
        /// </summary>
        public enum FTCORE_RESULT
        {
            FTCORE_SUCCESS = 0,                      /* 成功終了                           */
            /* 以下イベント用                                  */
            FTCORE_EVT_SERVER_ACCEPTED = 1,          /* サーバー受領受理                   */
            FTCORE_EVT_SERVER_DETECTDISCON = 2,      /* サーバー接続断検出                 */
            FTCORE_EVT_SERVER_RECEIVED = 3,          /* サーバー電文受信                   */
            /* 以下エラー用                                    */
            FTCORE_ERR_SERVER_NOEXIST = 6,           /* サーバー目的が未登録エラー         */
            FTCORE_ERR_SERVER_ALREADY = 7,           /* サーバー目的が登録済みエラー       */
            FTCORE_ERR_SERVER_PARAMETER = 8,         /* サーバー初期化パラメータ誤りエラー */
            FTCORE_ERR_SERVER_HOSTINFO = 9,          /* サーバーホスト情報エラー           */
            FTCORE_ERR_SERVER_SOCKET = 10,            /* サーバーソケット生成エラー         */
            FTCORE_ERR_SERVER_BINDING = 11,           /* サーバーバインドエラー             */
            FTCORE_ERR_SERVER_LISTEN = 12,            /* サーバーリッスンエラー             */
            FTCORE_ERR_SERVER_ACCEPTED = 13,          /* サーバーアクセプトエラー           */
            FTCORE_ERR_SERVER_ESTABLISH = 14,         /* サーバーコネクション未確立エラー   */
            FTCORE_ERR_SERVER_DESTINATION = 15,       /* サーバー送信宛先未検出エラー       */
            FTCORE_ERR_SERVER_MESSAGESEND = 16,       /* サーバー送信失敗エラー             */
            FTCORE_ERR_SERVER_MESSAGERECV = 17,       /* サーバー受信失敗エラー             */
            FTCORE_ERR_SERVER_CONNLIMIT = 18,         /* サーバー最大コネクション数超過エラー */
            FTCORE_ERR_SERVER_CONNUNKNOWN = 19,       /* サーバー対象コネクション未検出エラー */
            FTCORE_ERR_SERVER_CONNECT = 20,           /* サーバー接続受領にて接続管理リストへの登録失敗 */
        }

        /// <summary>
        /// A delegate passed to native code as IntPtr must stay referenced for as long as native
        /// code may call it.
        /// </summary>
        public delegate void RECEIVED_CALLBACK_FUNC(IntPtr data);

        /// <summary>
        /// Because layout is sequential, field order and types must match the native record; LPStr
        /// makes each string an ANSI char pointer regardless of CharSet.Auto.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct FTCORE_RECEIVED_DATA
        {
            public FTCORE_RESULT Reason;
            [MarshalAs(UnmanagedType.LPStr)]
            public string HostName;
            public UInt32 ProcessId;
            [MarshalAs(UnmanagedType.LPStr)]
            public string ProcessName;
            [MarshalAs(UnmanagedType.LPStr)]
            public string ConnectionId;
            [MarshalAs(UnmanagedType.LPStr)]
            public string Message;
        }

        /// <summary>
        /// The int port is cast to UInt16 unchecked, so 65536 becomes 0 and 70000 becomes 4464.
        /// </summary>
        public static FTCORE_RESULT LOGGING_StartProcess(int portnumber, IntPtr callback)
        {
            return FTCORE_APIs.FTCORE_StartProcess((UInt16)portnumber, callback);
        }

        public static FTCORE_RESULT LOGGING_ExitProcess()
        {
            return FTCORE_APIs.FTCORE_ExitProcess();
        }

        /// <summary>
        /// Returns FTCORE_ERR_SERVER_NOEXIST without calling native code when the ID list is null
        /// or empty.
        /// </summary>
        public static FTCORE_RESULT LOGGING_SendMessage(string[] connectionIds, string message)
        {
            FTCORE_RESULT ret = FTCORE_RESULT.FTCORE_ERR_SERVER_NOEXIST;
            IntPtr ptrIds = System.IntPtr.Zero;
            int count = 0;

            if (connectionIds != null && connectionIds.Length > 0)
            {
                count = connectionIds.Length;
                // Each ID gets a zeroed 255-byte block, so an ID of up to 254 UTF-8 bytes ends
                // with a NUL.
                ptrIds = NativeMemoryUtility.CreateNativeArray(count, 255);
                IntPtr[] tmpIntPtrs = new IntPtr[count];
                // Reads back the block pointers held in the pinned array so each block can be
                // filled byte by byte.
                Marshal.Copy(ptrIds, tmpIntPtrs, 0, count);
                for (int i = 0; i < count; i++)
                {
                    byte[] tmpBytes = Encoding.UTF8.GetBytes(connectionIds[i]);
                    for (int j = 0; j < tmpBytes.Length; j++)
                    {
                        Marshal.WriteByte(tmpIntPtrs[i], j, tmpBytes[j]);
                    }
                }
                // The message is marshaled as ANSI per the declaration, while the IDs were written
                // as UTF-8 bytes.
                ret = FTCORE_APIs.FTCORE_SendMessage(ptrIds, (uint)count, message);
                // Frees each ID block and unpins the pointer array after the native call has
                // returned.
                NativeMemoryUtility.DeleteNativeArray(ptrIds, count);
            }
            return ret;
        }

        /// <summary>
        /// Always reports FTCORE_SUCCESS regardless of the native return value; version receives
        /// whatever text the builder holds.
        /// </summary>
        public static FTCORE_RESULT LOGGING_GetModuleVersion(string module, ref string version)
        {
            StringBuilder sb = new StringBuilder(_VER_LEN);

            FTCORE_APIs.FTCORE_GetModuleVersion(module, sb);
            version = sb.ToString();
            return FTCORE_RESULT.FTCORE_SUCCESS;
        }

        /// <summary>
        /// The StringBuilder parameter is passed as a writable buffer of its capacity.
        /// </summary>
        private class FTCORE_APIs
        {
            [DllImport(_DLL_NAME, CallingConvention = CallingConvention.StdCall, EntryPoint = "FTCORE_StartProcess", CharSet = CharSet.Ansi)]
            internal static extern FTCORE_RESULT FTCORE_StartProcess(
              UInt16 portnumber, IntPtr callback);

            [DllImport(_DLL_NAME, CallingConvention = CallingConvention.StdCall, EntryPoint = "FTCORE_ExitProcess", CharSet = CharSet.Ansi)]
            internal static extern FTCORE_RESULT FTCORE_ExitProcess();

            [DllImport(_DLL_NAME, CallingConvention = CallingConvention.StdCall, EntryPoint = "FTCORE_SendMessage", CharSet = CharSet.Ansi)]
            internal static extern FTCORE_RESULT FTCORE_SendMessage(
              IntPtr connectionIds,
              UInt32 connectionIdLen,
              string message);

            [DllImport(_DLL_NAME, CallingConvention = CallingConvention.StdCall, EntryPoint = "FTCORE_GetModuleVersion", CharSet = CharSet.Ansi)]
            internal static extern FTCORE_RESULT FTCORE_GetModuleVersion(
              string module,
              StringBuilder version);
        }
    }
}
