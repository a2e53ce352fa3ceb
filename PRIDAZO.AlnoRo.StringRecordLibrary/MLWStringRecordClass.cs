/*
 * Stores DataRow values as fixed-length records in one file, so record N starts at byte N times
 * the record size. Writing turns each column into invariant text, joins with the separator, UTF-8
 * encodes and pads with zero bytes; reading takes the slot, strips trailing zeros, splits and
 * converts back by each column's type. Searches scan from the first record. Exceptions are caught
 * into LastError and reported through sentinel return values.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace PRIDAZO.AlnoRo.StringRecordLibrary
{
    /// <summary>
    /// A file of fixed-size records. A record holds the columns of a DataRow as text joined by
    /// the separator, UTF-8 encoded and padded with NUL bytes to the record size.
    /// </summary>
    public class MLWStringRecordClass
    {
        private string RecordFileName;
        private int RecordSize;
        private char Separator;
        private string LastError = "";

        public MLWStringRecordClass(string FolderName, string FileName, int RecSize, char Separate)
        {
            RecordFileName = Path.Combine(FolderName, FileName);
            RecordSize = RecSize;
            Separator = Separate;
        }

        public string GetLastErrorMessage()
        {
            return LastError;
        }

        public long GetRecordCount()
        {
            // Integer division ignores a trailing partial record, e.g. 250 bytes with a record
            // size of 100 gives 2.
            return File.Exists(RecordFileName) ? new FileInfo(RecordFileName).Length / RecordSize : 0;
        }

        public bool DeleteFile()
        {
            try
            {
                if (File.Exists(RecordFileName)) File.Delete(RecordFileName);
                return true;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return false;
            }
        }

        // Index of the first record whose KeyColumn equals the row's, filling the row; -2 when
        // there is none, -1 on an error.
        public long SearchRecord(DataRow KeyRow, int KeyColumn)
        {
            try
            {
                // Matching is done on text, and ToText makes the key use the same invariant format
                // as written records.
                string Key = ToText(KeyRow[KeyColumn]);
                long Count = GetRecordCount();
                for (long RecNo = 0; RecNo < Count; RecNo++)
                {
                    string[] Fields = ReadFields(RecNo);
                    // Records with too few fields are skipped; the first match wins, so a
                    // duplicate key later in the file is never returned.
                    if (Fields.Length > KeyColumn && Fields[KeyColumn] == Key)
                    {
                        // The caller's KeyRow receives the whole matching record.
                        Fill(KeyRow, Fields);
                        return RecNo;
                    }
                }
                return -2;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return -1;
            }
        }

        public bool ReadRecord(DataRow Row, long RecNo)
        {
            try
            {
                Fill(Row, ReadFields(RecNo));
                return true;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return false;
            }
        }

        // Writes the row at RecNo; -1 or a number past the end appends. Returns the record number.
        public long WriteRecord(DataRow Row, long RecNo)
        {
            try
            {
                string[] Fields = new string[Row.Table.Columns.Count];
                for (int i = 0; i < Fields.Length; i++) Fields[i] = ToText(Row[i]);
                byte[] Data = Encoding.UTF8.GetBytes(string.Join(Separator.ToString(), Fields));
                // The limit applies to encoded bytes, e.g. with a record size of 10 four
                // three-byte characters (12 bytes) are rejected.
                if (Data.Length > RecordSize) throw new Exception(string.Format("レコードサイズ[{0}]を超えています。", RecordSize));
                // Padding adds zero bytes up to the record size, which ReadFields trims off again.
                Array.Resize(ref Data, RecordSize);
                Directory.CreateDirectory(Path.GetDirectoryName(RecordFileName));
                long Count = GetRecordCount();
                // E.g. with 5 records, RecNo 2 overwrites the third slot, while -1 or 9 writes
                // slot 5, the new end.
                if (RecNo < 0 || RecNo > Count) RecNo = Count;
                // OpenOrCreate does not truncate, so writing inside the file replaces only this
                // slot and keeps the others.
                using (FileStream Stream = new FileStream(RecordFileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    Stream.Position = RecNo * RecordSize;
                    Stream.Write(Data, 0, RecordSize);
                }
                return RecNo;
            }
            catch (Exception Exp)
            {
                LastError = Exp.Message;
                return -1;
            }
        }

        private string[] ReadFields(long RecNo)
        {
            byte[] Data = new byte[RecordSize];
            // FileShare.ReadWrite lets the read proceed while another handle has the file open for
            // writing.
            using (FileStream Stream = new FileStream(RecordFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Stream.Position = RecNo * RecordSize;
                // A short read means the slot lies past the end; the exception reaches the
                // caller's catch and LastError.
                if (Stream.Read(Data, 0, RecordSize) != RecordSize) throw new Exception(string.Format("レコード[{0}]がありません。", RecNo));
            }
            return Encoding.UTF8.GetString(Data).TrimEnd('\0').Split(Separator);
        }

        private static string ToText(object Value)
        {
            // Round-trip format "o" keeps ticks and kind, which Fill restores with RoundtripKind.
            if (Value is DateTime) return ((DateTime)Value).ToString("o", CultureInfo.InvariantCulture);
            return Convert.ToString(Value, CultureInfo.InvariantCulture);
        }

        private static void Fill(DataRow Row, string[] Fields)
        {
            // Only columns present in both the record and the table are set; the rest keep their
            // values.
            for (int i = 0; i < Fields.Length && i < Row.Table.Columns.Count; i++)
            {
                Type ColumnType = Row.Table.Columns[i].DataType;
                // String columns take the text as is, even empty; for other types empty text
                // becomes DBNull, matching how ToText writes DBNull as an empty string.
                if (ColumnType == typeof(string)) Row[i] = Fields[i];
                else if (Fields[i].Length == 0) Row[i] = DBNull.Value;
                else if (ColumnType == typeof(DateTime)) Row[i] = DateTime.Parse(Fields[i], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                else Row[i] = Convert.ChangeType(Fields[i], ColumnType, CultureInfo.InvariantCulture);
            }
        }
    }
}
