/*
 * Drives the export add-in's commands and Export methods through Ui and reads back what they
 * wrote: CSV lines as text, and SpreadsheetML rows flattened by XmlRows, so both formats can be
 * checked cell by cell. Each test selects a navigation node, calls Ui.SaveAs with the target file
 * before each command that saves, and asserts afterwards on the files and on Ui.Messages. The
 * constructor gives every test a fresh folder under the temp path and empties Ui.Messages, so the
 * message lists asserted at the end hold only that test's messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Fenvevo.Account.Applications.AccountInfoExport;
using Xunit;

namespace AccountExport.Tests
{
	/// <summary>
	/// The export add-in's jobs as its commands start them in the workbench, over the accounting
	/// server's data file (stubs/AccountServer/accounts.xml) and the devices of stubs/Fenvevo.Device.
	/// </summary>
	public class AccountExportTests
	{
		private readonly string folder;

		public AccountExportTests()
		{
			folder = Path.Combine(Path.GetTempPath(), "AccountExport.Tests." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Ui.Messages.Clear();
		}

		private string FileName(string name)
		{
			return Path.Combine(folder, name);
		}

		/// <summary>
		/// Joins the text of each row's ss:Data elements with "|", one string per ss:Row in
		/// document order; a cell without a Data element adds nothing, while an empty Data element
		/// keeps its place, as in "OTHER||".
		/// </summary>
		private static string[] XmlRows(string file)
		{
			XmlDocument document = new XmlDocument();
			document.Load(file);
			XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
			// SpreadsheetML elements live in this namespace, so XPath needs the prefix bound; an
			// unprefixed //Row would match nothing.
			ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
			List<string> rows = new List<string>();
			foreach (XmlNode row in document.SelectNodes("//ss:Row", ns))
			{
				List<string> cells = new List<string>();
				foreach (XmlNode data in row.SelectNodes("ss:Cell/ss:Data", ns))
					cells.Add(data.InnerText);
				rows.Add(string.Join("|", cells.ToArray()));
			}
			return rows.ToArray();
		}

		[Fact]
		public void ExportCurrentViewWritesTheListedAccountsToCsvAndXml()
		{
			string csv = FileName("view.csv"), xml = FileName("view.xml");
			Ui.Run(delegate
			{
				Ui.SelectNode("Counted accounts");
				Ui.SaveAs(csv, 2);
				new ExportCurrentViewCommand().Run();
				Ui.SaveAs(xml, 1);
				new ExportCurrentViewCommand().Run();
			});

			string[] lines = File.ReadAllLines(csv);
			// The header plus five account lines; account 42 is expected last, after the 100x ids.
			Assert.Equal("Account ID,Account name,Printed pages,Copied pages,Scanned pages,Fax transmission time", lines[0]);
			Assert.Equal(6, lines.Length);
			// Every field is quoted, and an embedded quote is doubled, so R&D "Lab" becomes "R&D
			// ""Lab""". The fax time has three hour digits, two minute digits and two second
			// digits.
			Assert.Equal("\"1003\",\"R&D \"\"Lab\"\"\",\"1305\",\"427\",\"225\",\"000h32m04s\"", lines[3]);
			Assert.StartsWith("\"42\",\"Reception\"", lines[5]);

			string[] rows = XmlRows(xml);
			Assert.Equal(6, rows.Length);
			// The XML cell holds the plain name, with no CSV quoting.
			Assert.Equal("1003|R&D \"Lab\"|1305|427|225|000h32m04s", rows[3]);
			// One message is expected for each of the two exports.
			Assert.Equal(new[] { "The data was exported to the file.", "The data was exported to the file." }, Ui.Messages);
		}
	

		[Fact]
		public void ExportAccountingAndCounterInformationListOneRowPerDeviceAndAccount()
		{
			string csv = FileName("accounting.csv"), xml = FileName("counters.xml");
			Ui.Run(delegate
			{
				Ui.SelectNode("Reception and sales");
				Ui.SaveAs(csv, 2);
				new ExportAccountingInformationCommand().Run();
				Ui.SelectNode("Colour devices");
				Ui.SaveAs(xml, 1);
				new ExportCounterInformationCommand().Run();
			});

			// accounts 42 and 1001: by account, then model
			string[] lines = File.ReadAllLines(csv);
			Assert.Equal(4, lines.Length);
			Assert.StartsWith("Model,IP address,Host name,Account ID,Account name,Printed pages,", lines[0]);
			// 21 column names, counted by splitting the header at its commas.
			Assert.Equal(21, lines[0].Split(',').Length);
			Assert.StartsWith("\"P-4020\",\"127.0.20.22\",\"prn-sales\",\"42\",\"Reception\",\"296\",", lines[1]);
			Assert.StartsWith("\"C-2550\",\"127.0.20.21\",\"mfp-reception\",\"1001\",\"Sales\",\"840\",", lines[2]);
			Assert.StartsWith("\"P-4020\",\"127.0.20.22\",\"prn-sales\",\"1001\",\"Sales\",\"226\",", lines[3]);

			// devices dev-0001 and dev-0003: every account counted on them, the unknown OTHER last
			string[] rows = XmlRows(xml);
			Assert.Equal(7, rows.Length);
			// 32 cells in the counter export's header row.
			Assert.Equal(32, rows[0].Split('|').Length);
			Assert.StartsWith("C-2550|127.0.20.21|mfp-reception|1001|Sales|840|", rows[1]);
			Assert.StartsWith("C-2550|127.0.20.21|mfp-reception|1002|Support|", rows[2]);
			Assert.StartsWith("C-2550|127.0.20.23|mfp-lab|1002|Support|", rows[3]);
			Assert.StartsWith("C-2550|127.0.20.23|mfp-lab|1003|R&D \"Lab\"|", rows[5]);
			// OTHER has no account row, so its name cell is an empty Data element.
			Assert.StartsWith("C-2550|127.0.20.21|mfp-reception|OTHER||", rows[6]);
		}

		[Fact]
		public void ExportAccountIdListWritesTheCountedAccountsInTheDriverFormat()
		{
			string list = FileName("ids.csv"), driverList = FileName("driver.csv");
			Dictionary<string, string> codes = new Dictionary<string, string>();
			// Only code 7 is expected in the driver file, whose count reads 1; the "other" entry
			// with its empty description does not appear there.
			codes["other"] = "";
			codes["7"] = "Print \"room\"";
			Ui.Run(delegate
			{
				Ui.SelectNode("Accounts");
				Ui.SaveAs(list, 1);
				new ExportAccountIDListCommand().Run();
				Export.ExportAccountIDListInKXDriverFormatWithProgressBar(codes, driverList);
			});

			// Guests (1005) has no counters
			string[] lines = File.ReadAllLines(list, Encoding.Default);
			Assert.Equal("JALROVIK Net Viewer,", lines[0]);
			Assert.StartsWith("Version ", lines[1]);
			Assert.Equal(new[] { "", "", "Management Codes:,5", "Description,Code" }, new[] { lines[2], lines[3], lines[4], lines[5] });
			// Each field is written as a quoted value that starts with an apostrophe, with
			// embedded quotes doubled; Guests is absent because it has no counters.
			Assert.Equal(new[] { "\"'Sales\",\"'1001\"", "\"'Support\",\"'1002\"", "\"'R&D \"\"Lab\"\"\",\"'1003\"",
				"\"'Finance\",\"'1004\"", "\"'Reception\",\"'42\"" }, new List<string>(lines).GetRange(6, 5));

			lines = File.ReadAllLines(driverList, Encoding.Default);
			Assert.Equal(new[] { "Management Codes:,1", "Description,Code", "\"'Print \"\"room\"\"\",\"'7\"" },
				new List<string>(lines).GetRange(4, 3));
			Assert.Equal(new[] { "The data was exported to the file.", "Exporting to the file " + driverList + "...",
				"Exported account 7.", "Export finished." }, Ui.Messages);
		}

		[Fact]
		public void CounterSummaryListsTheAccountsUnderATotalsRowAndExportsTheSelectedRows()
		{
			string csv = FileName("summary.csv");
			List<string> names = new List<string>();
			Ui.OnForm("CounterSummary", delegate(Form form)
			{
				DataGridView grid = Ui.Find<DataGridView>(form, "dGVCounterSummary");
				Assert.Equal("Counter summary of the accounts - Counted accounts", form.Text);
				Assert.Equal(6, grid.Rows.Count);
				// Row 0 is the totals row above the five accounts, so the grid holds six rows.
				Assert.Equal("Total", grid.Rows[0].Cells["ACCOUNT_STATUS"].Value);
				Assert.Equal(4505m, grid.Rows[0].Cells["PRINT_TOTAL"].Value);
				Assert.Equal("42", grid.Rows[1].Cells["ACCOUNT_ID"].Value);

				// a header click sorts by the column, a second one turns the order; the totals stay on top
				System.Reflection.MethodInfo click = form.GetType().GetMethod("dGVCounterSummary_ColumnHeaderMouseClick",
					System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				DataGridViewCellMouseEventArgs header = new DataGridViewCellMouseEventArgs(grid.Columns["ACCOUNT_NAME"].Index, -1, 0, 0,
					new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
				click.Invoke(form, new object[] { grid, header });
				click.Invoke(form, new object[] { grid, header });
				foreach (DataGridViewRow row in grid.Rows)
					names.Add(Convert.ToString(row.Cells["ACCOUNT_NAME"].Value));

				grid.ClearSelection();
				// After the descending sort, rows 1 and 2 are Support and Sales; the exported CSV
				// below lists them as 1001, then 1002.
				grid.Rows[1].Selected = true;
				grid.Rows[2].Selected = true;
				Assert.Equal("2 of 5 accounts selected", Ui.Find<Label>(form, "lblAccountsAllowed").Text);
				Ui.SaveAs(csv, 1);
				Ui.Find<Button>(form, "btExport").PerformClick();
				form.Close();
			});
			Ui.Run(delegate
			{
				Ui.SelectNode("Counted accounts");
				new CounterSummaryCommand().Run();
			});

			// a device quick view totals its own devices only
			Ui.OnForm("CounterSummary", delegate(Form form)
			{
				DataGridView grid = Ui.Find<DataGridView>(form, "dGVCounterSummary");
				Assert.Equal(3, grid.Rows.Count);
				// The device quick view counts only its own devices, so its print total, 4163, is
				// below the 4505 of all accounts.
				Assert.Equal(4163m, grid.Rows[0].Cells["PRINT_TOTAL"].Value);
				Assert.Equal(1219m, grid.Rows[0].Cells["COPY_TOTAL"].Value);
				form.Close();
			});
			Ui.Run(delegate
			{
				Ui.SelectNode("Colour devices");
				new CounterSummaryCommand().Run();
			});

			// The names were collected inside the form handler and are checked only after Ui.Run
			// has returned; the empty first name is the totals row.
			Assert.Equal(new[] { "", "Support", "Sales", "Reception", "R&D \"Lab\"", "Finance" }, names);
			Assert.Equal(new[] { "Account ID,Account name,Printed pages,Copied pages,Scanned pages,Fax transmission time",
				"\"1001\",\"Sales\",\"1066\",\"148\",\"103\",\"000h16m02s\"",
				"\"1002\",\"Support\",\"1268\",\"476\",\"98\",\"000h11m43s\"" }, File.ReadAllLines(csv));
		}

		[Fact]
		public void AWrongExtensionAndAFolderThatCannotBeWrittenAreReported()
		{
			List<string> ids = new List<string>(new[] { "1001" });
			Ui.Run(delegate
			{
				// The .txt name is rejected before any export starts, so no "Exporting" message is
				// expected for it.
				Export.ExportAccountingInformationWithProgressBar(ids, null, false, FileName("accounting.txt"),
					Export.AccountingDataExportType.AccountingInformation);
				// A file under /proc cannot be created, so this export starts and then reports
				// that the file cannot be written.
				Export.ExportAccountingInformationWithProgressBar(ids, null, false, "/proc/accounting.csv",
					Export.AccountingDataExportType.AccountingInformation);
			});

			Assert.Equal(new[] { "The file name must end in .xml or .csv.", "Exporting to the file /proc/accounting.csv...",
				"The file cannot be written. Check that the folder exists, that you may write to it and that the file is not open in another program.",
				"Export failed." }, Ui.Messages);
		}
	}
}
