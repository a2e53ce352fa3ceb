using System;
using System.Data;

namespace PRIDAZO.AlnoRo.Controls
{
	/// <summary>
	/// The data set the settings screen's designer places twice (dataSet1, ScDataSet). It has no
	/// tables.
	/// </summary>
	public class Dataset1 : DataSet
	{
	}
}
