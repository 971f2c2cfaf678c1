/*
 * Message-only exception; its private parameterless constructor means every instance carries a
 * message.
 */
using System;

namespace MIMENIX.Scans.Adapter
{
	public class UnsupportedMeasDataException : Exception
	{
		private UnsupportedMeasDataException()
		{ }
        public UnsupportedMeasDataException(string p_strMessage)
            : base(p_strMessage) 
		{}

	}

}
