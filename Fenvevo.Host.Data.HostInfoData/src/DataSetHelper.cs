using System;
using System.Collections.Generic;
using System.Data;

namespace Fenvevo.Host.Data.HostInfoData
{
	/// <summary>
	/// Builds flat join tables over the relations of a DataSet. A field list is a comma-separated
	/// list of "COLUMN" (a column of the source table) or "Relation.COLUMN" (a column of the source
	/// row's parent in that relation), each optionally followed by an alias that names the column
	/// of the join table.
	/// </summary>
	public class DataSetHelper
	{
		private DataSet dataSet;

		private class FieldInfo
		{
			public string RelationName;
			public string FieldName;
			public string FieldAlias;
		}

		public DataSetHelper(DataSet dataSet)
		{
			this.dataSet = dataSet;
		}

		private List<FieldInfo> ParseFieldList(string fieldList)
		{
			List<FieldInfo> fields = new List<FieldInfo>();
			foreach (string item in fieldList.Split(','))
			{
				string[] words = item.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				FieldInfo field = new FieldInfo();
				field.FieldName = words[0];
				int dot = field.FieldName.IndexOf('.');
				if (dot > -1)
				{
					field.RelationName = field.FieldName.Substring(0, dot);
					field.FieldName = field.FieldName.Substring(dot + 1);
				}
				field.FieldAlias = words.Length > 1 ? words[words.Length - 1] : field.FieldName;
				fields.Add(field);
			}
			return fields;
		}

		/// <summary>
		/// An empty table with the listed columns, of the types of the columns they come from,
		/// added to the DataSet.
		/// </summary>
		public DataTable CreateJoinTable(string tableName, DataTable sourceTable, string fieldList)
		{
			DataTable table = new DataTable(tableName);
			foreach (FieldInfo field in ParseFieldList(fieldList))
			{
				DataTable fieldTable = field.RelationName == null ? sourceTable : sourceTable.ParentRelations[field.RelationName].ParentTable;
				table.Columns.Add(field.FieldAlias, fieldTable.Columns[field.FieldName].DataType);
			}
			dataSet.Tables.Add(table);
			return table;
		}

		/// <summary>
		/// Adds one row to destTable for each source row that passes rowFilter, in the order of
		/// sort; a parent column is null when the row has no parent.
		/// </summary>
		public void InsertJoinInto(DataTable destTable, DataTable sourceTable, string fieldList, string rowFilter, string sort)
		{
			List<FieldInfo> fields = ParseFieldList(fieldList);
			foreach (DataRow sourceRow in sourceTable.Select(rowFilter, sort))
			{
				DataRow row = destTable.NewRow();
				foreach (FieldInfo field in fields)
				{
					if (field.RelationName == null)
					{
						row[field.FieldAlias] = sourceRow[field.FieldName];
					}
					else
					{
						DataRow parentRow = sourceRow.GetParentRow(field.RelationName);
						row[field.FieldAlias] = parentRow == null ? DBNull.Value : parentRow[field.FieldName];
					}
				}
				destTable.Rows.Add(row);
			}
		}
	}
}
