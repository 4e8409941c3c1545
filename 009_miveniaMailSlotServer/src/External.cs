/*
 * Gives the mailslot code kernel32-style signatures and forwards every call unchanged to the
 * Mailslots class, returning its result as is. The enums hold the numeric flag values that callers
 * pass as the uint share, disposition and attribute arguments of CreateFile.
 */
using System;
using Microsoft.Win32.SafeHandles;
using Mailslot;

namespace mivenia.MailSlotServer
{
	/// <summary>
	/// Mailslot-Funktionen von kernel32; hier vom Mailslot-Stand-in (stubs/mailslot) bedient.
	/// </summary>
	internal static class External
	{
		internal enum FileShare : uint { FILE_SHARE_READ = 1 }
		internal enum FileMode : uint { OPEN_EXISTING = 3 }
		internal enum FileAttributes : uint { FILE_ATTRIBUTE_NORMAL = 0x80 }

		internal static SafeFileHandle CreateMailslot(string name, uint maxMessageSize, int readTimeout, IntPtr security)
		{
			return Mailslots.CreateMailslot(name, maxMessageSize, readTimeout, security);
		}

		/// <summary>
		/// The four values come back through the out parameters as Mailslots reports them, and its
		/// bool is passed straight through, so callers must check it before using them.
		/// </summary>
		internal static bool GetMailslotInfo(SafeFileHandle slot, out IntPtr maxMessageSize, out IntPtr nextSize, out IntPtr messageCount, out IntPtr readTimeout)
		{
			return Mailslots.GetMailslotInfo(slot, out maxMessageSize, out nextSize, out messageCount, out readTimeout);
		}

		internal static SafeFileHandle CreateFile(string name, uint access, uint share, int security, uint disposition, uint attributes, int template)
		{
			return Mailslots.CreateFile(name, access, share, security, disposition, attributes, template);
		}

		internal static bool CloseHandle(SafeFileHandle handle)
		{
			return Mailslots.CloseHandle(handle);
		}
	}
}
