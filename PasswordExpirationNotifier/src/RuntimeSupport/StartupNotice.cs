/*
 * Displays one message box the first time ShowOnce runs in the process; a static flag makes every
 * later call do nothing.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace RuntimeSupport
{
	internal class StartupNotice
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ShowOnce()
		{
			if (!StartupNotice.shown)
			{
				// The flag is set before the box opens, so a call made while it is still showing
				// cannot open a second one.
				StartupNotice.shown = true;
				MessageBox.Show(TF5ifVHxM4C7QaT6nI.N0Mc7o8KMxkA8qxE8i.IBW85uNwv(37626));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StartupNotice()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static StartupNotice()
		{
		}

		private static bool shown;
	}
}
