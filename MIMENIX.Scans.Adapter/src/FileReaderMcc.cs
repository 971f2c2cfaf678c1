/*
 * Loads scans from the named file and hands them to the base adapter.
 */
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
	public class FileReaderMcc : ScansAdapter
	{
	    public FileReaderMcc(string p_strFileName) : base(ScansHelper.LoadScans(p_strFileName)) {}
	}
}
