// Stand-in for the application server, which can't be had here: it runs a query operation on
// the condition string ("Name=Value;...") and returns a DataSet, computed from AppServerData.xml.
namespace ZENLEREX.Server
{
	using System;
	using System.Collections;
	using System.Data;
	using System.IO;

	public class AppServer
	{
		public static DataSet Query(string operationCode, string condition)
		{
			if (operationCode != "Dev_DevSortTotal_Query")
				throw new ArgumentException("未知的查询操作：" + operationCode);
			Hashtable values = new Hashtable();
			foreach (string pair in condition.Split(';'))
				values[pair.Split('=')[0]] = pair.Split('=')[1];
			string grouping = (string)values["Dept"] == "True" ? "Dept" : "DevSort";
			int begin = int.Parse((string)values[grouping + "CodeLevelBegin"]), end = int.Parse((string)values[grouping + "CodeLevelEnd"]);
			DataSet data = new DataSet();
			data.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppServerData.xml"));
			DataTable t = new DataTable("ReturnTable");
			t.Columns.Add(grouping + "Code");
			t.Columns.Add(grouping + "Name");
			t.Columns.Add("DevCount", typeof(int));
			t.Columns.Add("OriginalValue", typeof(decimal));
			// Codes take two characters a level.
			foreach (DataRow r in data.Tables[grouping].Select(null, grouping + "Code"))
			{
				string code = (string)r[grouping + "Code"];
				if (code.Length < begin * 2 || code.Length > end * 2)
					continue;
				int count = 0;
				decimal sum = 0;
				foreach (DataRow d in data.Tables["Dev"].Rows)
					if (((string)d[grouping + "Code"]).StartsWith(code))
					{
						count++;
						sum += decimal.Parse((string)d["OriginalValue"]);
					}
				t.Rows.Add(new object[] { code, r[grouping + "Name"], count, sum });
			}
			DataSet ds = new DataSet();
			ds.Tables.Add(t);
			return ds;
		}
	}
}
