/*
 * Runs Dev_DevSortTotalList as the main form of a Windows Forms message loop.
 */
namespace ZENLEREX.Client.Dev
{
	using System;
	using System.Windows.Forms;

	public class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Dev_DevSortTotalList());
		}
	}
}
