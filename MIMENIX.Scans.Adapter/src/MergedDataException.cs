/*
 * Exception type that can only be created with a message text.
 */
using System;

namespace MIMENIX.Scans.Adapter
{
	public class MergedDataException : Exception
	{
		#region Ctors

		private MergedDataException()
		{}

		public MergedDataException(string p_strMessage)
			: base(p_strMessage)
		{}

		#endregion
	}
}
