/*
 * Stores log messages in a per-day binary file of fixed 256-byte records and reads them back. Each
 * write appends one or more records: a long message is split into 200-byte chunks, each chunk
 * repeats the header fields, and the last byte marks whether another record follows ('C') or the
 * chain ends ('E'). ReadReport follows such a chain from a given record index and joins the
 * chunks, while ReadReportOneRow returns a single record. Every public operation first waits on a
 * named system mutex built from the output path and date, so instances in different processes take
 * turns on the file. Exceptions are caught and their message is kept for GetLastErrorMessage.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;
namespace PRIDAZO.AlnoRo.ReportLibrary {
    public class MLWReportClass {
        private const string repFileName = "MLWReport";
        private const string RepFileExt = ".dat";
        /// <summary>
        /// Total record size; the field widths below add up to it (18 + 8 + 24 + 4 + 1 + 200 + 1 =
        /// 256), so record n starts at byte n * 256.
        /// </summary>
        private const int STREAM_LIMIT = 256;
        /// <summary>
        /// Width of the timestamp text: yyyyMMdd-HHmmss plus three millisecond digits.
        /// </summary>
        private const int MESSAGE_TIME_LIMIT = 18;
        /// <summary>
        /// Eight uppercase hex digits of the writing process ID.
        /// </summary>
        private const int PID_LIMIT = 8;
        /// <summary>
        /// Task name bytes; longer names are cut and shorter ones padded with zero bytes.
        /// </summary>
        private const int TASK_NAME_LIMIT = 24;
        /// <summary>
        /// Event ID stored as four hex digits of a 16-bit value.
        /// </summary>
        private const int EID_LIMIT = 4;
        private const int EVENT_TYPE_LIMIT = 1;
        /// <summary>
        /// Message bytes carried per record; longer messages continue in the following records.
        /// </summary>
        private const int OUT_MESSAGE_LIMIT = 200;
        /// <summary>
        /// Last byte of each record: 'C' when the message continues in the next record, 'E' when it
        /// ends.
        /// </summary>
        private const int END_FLAG_LIMIT = 1;
        /// <summary>
        /// The member name is written as the single byte of the type field, so each name must stay
        /// one character long.
        /// </summary>
        public enum EventType {
            N,
            W,
            E
        }
        /// <summary>
        /// Named mutex shared by every instance, in any process, that builds the same name; each
        /// public method holds it while it uses the file.
        /// </summary>
        private Mutex MethodBlock;
        private string MethodBlockName = "_MLW_ReportClassAccessMethodBlock_Mtx_";
        private string repOutPath = string.Empty;
        /// <summary>
        /// Fixed when the instance is created: it picks the dated file name and is also the
        /// timestamp written into every record, so all records from one instance carry the same
        /// time.
        /// </summary>
        private DateTime RepCreateDate = DateTime.Now;
        private DateTime _RepCreateDate = DateTime.Now;
        private UTF8Encoding utf8 = new UTF8Encoding();
        /// <summary>
        /// Per-record buffer for writes; the write methods replace it for each record, and the read
        /// methods close it in their finally blocks.
        /// </summary>
        private MemoryStream ms = new MemoryStream();
        /// <summary>
        /// Loop state for the write methods: reset to 'C' before each write and set to 'E' once the
        /// final chunk is built.
        /// </summary>
        private char EndFlag = 'C';
        /// <summary>
        /// Message of the most recent caught exception; it is never cleared, so it can describe an
        /// earlier call.
        /// </summary>
        private string exMessage = string.Empty;
        /// <summary>
        /// Uses the system temp folder as the output directory. The mutex name is the prefix plus
        /// the full file path with every backslash turned into an underscore, because a backslash
        /// in a mutex name is read as a namespace separator. Passing false means the mutex is not
        /// owned until a method waits on it.
        /// </summary>
        public MLWReportClass() {
            repOutPath = Path.GetTempPath();
            string _MethodBlockName = repOutPath + @"\" + repFileName + @"_" + string.Format("{0:yyyyMMdd}", RepCreateDate) + RepFileExt;
            _MethodBlockName = _MethodBlockName.Replace('\\', '_');
            MethodBlock = new Mutex(false, MethodBlockName + _MethodBlockName);
        }
        public MLWReportClass(string ReportOutPath) {
            repOutPath = ReportOutPath;
            string _MethodBlockName = repOutPath + @"\" + repFileName + @"_" + string.Format("{0:yyyyMMdd}", RepCreateDate) + RepFileExt;
            _MethodBlockName = _MethodBlockName.Replace('\\', '_');
            MethodBlock = new Mutex(false, MethodBlockName + _MethodBlockName);
        }
        /// <summary>
        /// Only the mutex name uses ReportFileName (without its extension); the write and delete
        /// methods build their paths from the fixed MLWReport prefix.
        /// </summary>
        public MLWReportClass(string ReportFileName, string ReportOutPath) {
            repOutPath = ReportOutPath;
            string _MethodBlockName = repOutPath + @"\" + Path.GetFileNameWithoutExtension(ReportFileName) + @"_" + string.Format("{0:yyyyMMdd}", RepCreateDate) + RepFileExt;
            _MethodBlockName = _MethodBlockName.Replace('\\', '_');
            MethodBlock = new Mutex(false, MethodBlockName + _MethodBlockName);
        }
        /// <summary>
        /// The finalizer only drops the mutex reference.
        /// </summary>
        ~MLWReportClass() {
            MethodBlock = null;
        }
        /// <summary>
        /// Reads the chain of records that starts at RecordNumber and returns the header fields of
        /// the last record read plus the full joined message, so RecordNumber should be the first
        /// record of an entry. Returns true with empty outputs when the mutex wait times out or the
        /// file does not exist, and false with GetLastErrorMessage set on any exception.
        /// </summary>
        public bool ReadReport(string ReportFileName, long RecordNumber, out string MessageTime, out string ProcessID, out string TaskName, out string EventID, out string OutType, out string OutMessage, out string EndFlag) {
            MessageTime = string.Empty;
            ProcessID = string.Empty;
            TaskName = string.Empty;
            EventID = string.Empty;
            OutType = string.Empty;
            OutMessage = string.Empty;
            EndFlag = string.Empty;
            if (MethodBlock != null) {
                // On a 60-second timeout the method returns before the try block, so the finally
                // never releases a mutex that was not acquired.
                if (!MethodBlock.WaitOne(60000, false)) {
                    return true;
                }
            }
            BinaryReader fs = null;
            MemoryStream ms = null;
            try {
                // This return is inside the try, so the finally still releases the mutex.
                if (!File.Exists(ReportFileName)) {
                    return true;
                }
                fs = new BinaryReader(File.Open(ReportFileName, FileMode.Open, FileAccess.Read));
                // Record n begins at n * 256; for example, record 3 starts at byte 768.
                fs.BaseStream.Seek(RecordNumber * STREAM_LIMIT, SeekOrigin.Begin);
                ms = new MemoryStream();
                Byte[] bnr = null;
                // Each pass reads one record and overwrites the header fields, so after the loop
                // they hold the values of the last record in the chain.
                do {
                    // At end of file ReadBytes returns fewer than 256 bytes, the GetString calls
                    // below then throw, and the method returns false.
                    bnr = fs.ReadBytes(STREAM_LIMIT);
                    MessageTime = utf8.GetString(bnr, 0, MESSAGE_TIME_LIMIT);
                    ProcessID = utf8.GetString(bnr, MESSAGE_TIME_LIMIT, PID_LIMIT);
                    TaskName = utf8.GetString(bnr, MESSAGE_TIME_LIMIT + PID_LIMIT, TASK_NAME_LIMIT).TrimEnd('\0');
                    EventID = utf8.GetString(bnr, MESSAGE_TIME_LIMIT + PID_LIMIT + TASK_NAME_LIMIT, EID_LIMIT);
                    // The stored ID is hex text and is turned back into decimal, so a stored 000C
                    // is returned as 12.
                    EventID = string.Format("{0}", Convert.ToInt16(EventID, 16));
                    OutType = utf8.GetString(bnr, MESSAGE_TIME_LIMIT + PID_LIMIT + TASK_NAME_LIMIT + EID_LIMIT, EVENT_TYPE_LIMIT);
                    // Only the 200 message bytes of each record are collected and decoded together
                    // after the loop, so a character whose bytes were split across two records
                    // decodes correctly.
                    ms.Write(bnr, MESSAGE_TIME_LIMIT + PID_LIMIT + TASK_NAME_LIMIT + EID_LIMIT + EVENT_TYPE_LIMIT, OUT_MESSAGE_LIMIT);
                    EndFlag = utf8.GetString(bnr, STREAM_LIMIT - END_FLAG_LIMIT, END_FLAG_LIMIT);
                } while (EndFlag == "C");
                ms.Position = 0;
                bnr = ms.ToArray();
                // Trims the zero padding that fills the last chunk.
                OutMessage = utf8.GetString(bnr, 0, bnr.Length).TrimEnd('\0');
            } catch (Exception ex) {
                exMessage = ex.Message;
                return false;
            } finally {
                // Closes the instance-level buffer, which is a different object from the local ms
                // declared above.
                this.ms.Close();
                if (fs != null) {
                    fs.Close();
                }
                if (ms != null) {
                    ms.Close();
                }
                if (MethodBlock != null) {
                    MethodBlock.ReleaseMutex();
                }
            }
            return true;
        }
        /// <summary>
        /// Reads exactly one record at RecordNumber without following continuations. Unlike
        /// ReadReport, TaskName and OutMessage keep their zero padding, and EndFlag tells the
        /// caller whether another record ('C') follows. Timeout, missing-file and error results are
        /// the same as in ReadReport.
        /// </summary>
        public bool ReadReportOneRow(string ReportFileName, long RecordNumber, out string MessageTime, out string ProcessID, out string TaskName, out string EventID, out string OutType, out string OutMessage, out string EndFlag) {
            MessageTime = string.Empty;
            ProcessID = string.Empty;
            TaskName = string.Empty;
            EventID = string.Empty;
            OutType = string.Empty;
            OutMessage = string.Empty;
            EndFlag = string.Empty;
            if (MethodBlock != null) {
                if (!MethodBlock.WaitOne(60000, false)) {
                    return true;
                }
            }
            BinaryReader fs = null;
            try {
                if (!File.Exists(ReportFileName)) {
                    return true;
                }
                fs = new BinaryReader(File.Open(ReportFileName, FileMode.Open, FileAccess.Read));
                fs.BaseStream.Seek(RecordNumber * STREAM_LIMIT, SeekOrigin.Begin);
                Byte[] bnr = null;
                bnr = fs.ReadBytes(STREAM_LIMIT);
                MessageTime = utf8.GetString(bnr, 0, MESSAGE_TIME_LIMIT);
                ProcessID = utf8.GetString(bnr, MESSAGE_TIME_LIMIT, PID_LIMIT);
                TaskName = utf8.GetString(bnr, MESSAGE_TIME_LIMIT + PID_LIMIT, TASK_NAME_LIMIT);
                EventID = utf8.GetString(bnr, MESSAGE_TIME_LIMIT + PID_LIMIT + TASK_NAME_LIMIT, EID_LIMIT);
                EventID = string.Format("{0}", Convert.ToInt16(EventID, 16));
                OutType = utf8.GetString(bnr, MESSAGE_TIME_LIMIT + PID_LIMIT + TASK_NAME_LIMIT + EID_LIMIT, EVENT_TYPE_LIMIT);
                // Holds only this record's 200-byte chunk; for a long message the caller reads
                // RecordNumber + 1 and so on while EndFlag is 'C'.
                OutMessage = utf8.GetString(bnr, MESSAGE_TIME_LIMIT + PID_LIMIT + TASK_NAME_LIMIT + EID_LIMIT + EVENT_TYPE_LIMIT, OUT_MESSAGE_LIMIT);
                EndFlag = utf8.GetString(bnr, STREAM_LIMIT - END_FLAG_LIMIT, END_FLAG_LIMIT);
            } catch (Exception ex) {
                exMessage = ex.Message;
                return false;
            } finally {
                ms.Close();
                if (fs != null) {
                    fs.Close();
                }
                if (MethodBlock != null) {
                    MethodBlock.ReleaseMutex();
                }
            }
            return true;
        }
        /// <summary>
        /// Appends one entry to the dated file in repOutPath, creating the file if needed, and
        /// returns in RecordNumber the index of its first record, which is the value to pass to
        /// ReadReport. EventID must be decimal text that fits a 16-bit signed value, or Convert
        /// throws and false is returned. A mutex timeout returns true with RecordNumber 0 and
        /// nothing written.
        /// </summary>
        public bool WriteReport(string TaskName, string EventID, MLWReportClass.EventType OutType, string OutMessage, out long RecordNumber) {
            RecordNumber = 0;
            if (MethodBlock != null) {
                if (!MethodBlock.WaitOne(60000, false)) {
                    return true;
                }
            }
            BinaryWriter fs = null;
            try {
                long position = 0;
                fs = new BinaryWriter(File.Open(repOutPath + @"\" + repFileName + @"_" + string.Format("{0:yyyyMMdd}", RepCreateDate) + RepFileExt, FileMode.OpenOrCreate, FileAccess.ReadWrite));
                position = fs.Seek(0, SeekOrigin.End);
                // The file holds only whole records, so the end offset divided by 256 is the next
                // record index; 1024 bytes gives 4.
                RecordNumber = position / STREAM_LIMIT;
                Byte[] Data = null;
                int OutMessagePoint = 0;
                EndFlag = 'C';
                // Byte counts are taken before the loop; the task name and message counts are then
                // adjusted as chunks are written.
                int _MESSAGE_TIME_LIMIT = utf8.GetByteCount(string.Format("{0:yyyyMMdd-HHmmss}{1:000}", RepCreateDate, RepCreateDate.Millisecond));
                int _PID_LIMIT = utf8.GetByteCount(string.Format("{0, 8:X8}", Process.GetCurrentProcess().Id));
                int _TASK_NAME_LIMIT = utf8.GetByteCount(TaskName);
                // Decimal text becomes four hex digits: "12" becomes 000C, and a negative value
                // such as -1 gives FFFF.
                int _EID_LIMIT = utf8.GetByteCount(string.Format("{0:X4}", Convert.ToInt16(EventID, 10)));
                int _EVENT_TYPE_LIMIT = utf8.GetByteCount(Convert.ToString(OutType));
                int _OUT_MESSAGE_LIMIT = utf8.GetByteCount(OutMessage);
                int _END_FLAG_LIMIT = utf8.GetByteCount(Convert.ToString(EndFlag));
                // Each pass builds and writes one 256-byte record; passes repeat while message
                // bytes remain.
                while (EndFlag == 'C') {
                    ms = new MemoryStream();
                    Data = utf8.GetBytes(string.Format("{0:yyyyMMdd-HHmmss}{1:000}", RepCreateDate, RepCreateDate.Millisecond));
                    ms.Write(Data, 0, _MESSAGE_TIME_LIMIT);
                    Data = utf8.GetBytes(string.Format("{0:X8}", Process.GetCurrentProcess().Id));
                    ms.Write(Data, 0, _PID_LIMIT);
                    // A name longer than 24 bytes is cut to its first 24 bytes: a 30-byte name
                    // gives an excess of 6, and 30 - 6 = 24. From the second record on the count
                    // is already 24, so the else branch runs and adds no padding.
                    if (_TASK_NAME_LIMIT > TASK_NAME_LIMIT) {
                        int TaskNamePointerHenkan = _TASK_NAME_LIMIT - TASK_NAME_LIMIT;
                        _TASK_NAME_LIMIT = _TASK_NAME_LIMIT - TaskNamePointerHenkan;
                        Data = utf8.GetBytes(TaskName);
                        ms.Write(Data, 0, _TASK_NAME_LIMIT);
                    } else {
                        Data = utf8.GetBytes(TaskName);
                        ms.Write(Data, 0, _TASK_NAME_LIMIT);
                        // Pads the name to 24 bytes, writing one zero byte per loop pass.
                        Data = new byte[TASK_NAME_LIMIT - _TASK_NAME_LIMIT];
                        for (int i = 0; i < Data.Length; i++) {
                            Data[i] = 0x00;
                            ms.Write(Data, 0, 0x01);
                        }
                    }
                    Data = utf8.GetBytes(string.Format("{0:X4}", Convert.ToInt16(EventID, 10)));
                    ms.Write(Data, 0, _EID_LIMIT);
                    // Normally zero-length, since four hex digits fill the field.
                    Data = new byte[EID_LIMIT - _EID_LIMIT];
                    for (int i = 0; i < Data.Length; i++) {
                        Data[i] = 0x00;
                        ms.Write(Data, 0, 0x01);
                    }
                    Data = utf8.GetBytes(Convert.ToString(OutType));
                    ms.Write(Data, 0, _EVENT_TYPE_LIMIT);
                    // For a 450-byte message, pass 1 writes bytes 0-199 and leaves 250, pass 2
                    // writes bytes 200-399 and leaves 50, and pass 3 writes bytes 400-449, pads
                    // 150 zeros and sets 'E', giving three records.
                    if (_OUT_MESSAGE_LIMIT > OUT_MESSAGE_LIMIT) {
                        EndFlag = 'C';
                        int OutMessagePointerHenkan = _OUT_MESSAGE_LIMIT - OUT_MESSAGE_LIMIT;
                        _OUT_MESSAGE_LIMIT = _OUT_MESSAGE_LIMIT - OutMessagePointerHenkan;
                        Data = utf8.GetBytes(OutMessage);
                        ms.Write(Data, OutMessagePoint, _OUT_MESSAGE_LIMIT);
                        // The remaining byte count becomes the length used in the next pass.
                        _OUT_MESSAGE_LIMIT = OutMessagePointerHenkan;
                    } else {
                        EndFlag = 'E';
                        Data = utf8.GetBytes(OutMessage);
                        ms.Write(Data, OutMessagePoint, _OUT_MESSAGE_LIMIT);
                        // Pads the final chunk so the record stays 256 bytes; an empty message
                        // gives 200 zero bytes.
                        Data = new byte[OUT_MESSAGE_LIMIT - _OUT_MESSAGE_LIMIT];
                        for (int i = 0; i < Data.Length; i++) {
                            Data[i] = 0x00;
                            ms.Write(Data, 0, 0x01);
                        }
                    }
                    // In the continuation branch Data still holds the whole message, so the offset
                    // moves 200 bytes forward; after the final chunk the loop ends and the offset
                    // is not used again.
                    if (OutMessagePoint < Data.Length) {
                        OutMessagePoint = OutMessagePoint + OUT_MESSAGE_LIMIT;
                    }
                    Data = utf8.GetBytes(Convert.ToString(EndFlag));
                    ms.Write(Data, 0, _END_FLAG_LIMIT);
                    // GetBuffer can return an array longer than the data written, so exactly the
                    // 256 bytes of this record are copied.
                    fs.Write(ms.GetBuffer(), 0, STREAM_LIMIT);
                    ms.Close();
                }
            } catch (Exception ex) {
                exMessage = ex.Message;
                return false;
            } finally {
                if (fs != null) {
                    fs.Close();
                }
                if (MethodBlock != null) {
                    MethodBlock.ReleaseMutex();
                }
            }
            return true;
        }
        /// <summary>
        /// Same as the other WriteReport, and also returns ReportFileName as the bare file name
        /// without its directory. It is set before the file is opened, so it is filled even when
        /// the write fails afterward.
        /// </summary>
        public bool WriteReport(string TaskName, string EventID, MLWReportClass.EventType OutType, string OutMessage, out string ReportFileName, out long RecordNumber) {
            ReportFileName = string.Empty;
            RecordNumber = 0;
            if (MethodBlock != null) {
                if (!MethodBlock.WaitOne(60000, false)) {
                    return true;
                }
            }
            BinaryWriter fs = null;
            try {
                long position = 0;
                ReportFileName = repFileName + @"_" + string.Format("{0:yyyyMMdd}", RepCreateDate) + RepFileExt;
                fs = new BinaryWriter(File.Open(repOutPath + @"\" + ReportFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite));
                position = fs.Seek(0, SeekOrigin.End);
                RecordNumber = position / STREAM_LIMIT;
                Byte[] Data = null;
                int OutMessagePoint = 0;
                EndFlag = 'C';
                int _MESSAGE_TIME_LIMIT = utf8.GetByteCount(string.Format("{0:yyyyMMdd-HHmmss}{1:000}", RepCreateDate, RepCreateDate.Millisecond));
                int _PID_LIMIT = utf8.GetByteCount(string.Format("{0, 8:X8}", Process.GetCurrentProcess().Id));
                int _TASK_NAME_LIMIT = utf8.GetByteCount(TaskName);
                int _EID_LIMIT = utf8.GetByteCount(string.Format("{0:X4}", Convert.ToInt16(EventID, 10)));
                int _EVENT_TYPE_LIMIT = utf8.GetByteCount(Convert.ToString(OutType));
                int _OUT_MESSAGE_LIMIT = utf8.GetByteCount(OutMessage);
                int _END_FLAG_LIMIT = utf8.GetByteCount(Convert.ToString(EndFlag));
                while (EndFlag == 'C') {
                    ms = new MemoryStream();
                    Data = utf8.GetBytes(string.Format("{0:yyyyMMdd-HHmmss}{1:000}", RepCreateDate, RepCreateDate.Millisecond));
                    ms.Write(Data, 0, _MESSAGE_TIME_LIMIT);
                    Data = utf8.GetBytes(string.Format("{0, 8:X8}", Process.GetCurrentProcess().Id));
                    ms.Write(Data, 0, _PID_LIMIT);
                    if (_TASK_NAME_LIMIT > TASK_NAME_LIMIT) {
                        int TaskNamePointerHenkan = _TASK_NAME_LIMIT - TASK_NAME_LIMIT;
                        _TASK_NAME_LIMIT = _TASK_NAME_LIMIT - TaskNamePointerHenkan;
                        Data = utf8.GetBytes(TaskName);
                        ms.Write(Data, 0, _TASK_NAME_LIMIT);
                    } else {
                        Data = utf8.GetBytes(TaskName);
                        ms.Write(Data, 0, _TASK_NAME_LIMIT);
                        Data = new byte[TASK_NAME_LIMIT - _TASK_NAME_LIMIT];
                        for (int i = 0; i < Data.Length; i++) {
                            Data[i] = 0x00;
                            ms.Write(Data, 0, 0x01);
                        }
                    }
                    Data = utf8.GetBytes(string.Format("{0:X4}", Convert.ToInt16(EventID, 10)));
                    ms.Write(Data, 0, _EID_LIMIT);
                    Data = utf8.GetBytes(Convert.ToString(OutType));
                    ms.Write(Data, 0, _EVENT_TYPE_LIMIT);
                    if (_OUT_MESSAGE_LIMIT > OUT_MESSAGE_LIMIT) {
                        EndFlag = 'C';
                        int OutMessagePointerHenkan = _OUT_MESSAGE_LIMIT - OUT_MESSAGE_LIMIT;
                        _OUT_MESSAGE_LIMIT = _OUT_MESSAGE_LIMIT - OutMessagePointerHenkan;
                        Data = utf8.GetBytes(OutMessage);
                        ms.Write(Data, OutMessagePoint, _OUT_MESSAGE_LIMIT);
                        _OUT_MESSAGE_LIMIT = OutMessagePointerHenkan;
                    } else {
                        EndFlag = 'E';
                        Data = utf8.GetBytes(OutMessage);
                        ms.Write(Data, OutMessagePoint, _OUT_MESSAGE_LIMIT);
                        Data = new byte[OUT_MESSAGE_LIMIT - _OUT_MESSAGE_LIMIT];
                        for (int i = 0; i < Data.Length; i++) {
                            Data[i] = 0x00;
                            ms.Write(Data, 0, 0x01);
                        }
                    }
                    if (OutMessagePoint < Data.Length) {
                        OutMessagePoint = OutMessagePoint + OUT_MESSAGE_LIMIT;
                    }
                    Data = utf8.GetBytes(Convert.ToString(EndFlag));
                    ms.Write(Data, 0, _END_FLAG_LIMIT);
                    fs.Write(ms.GetBuffer(), 0, STREAM_LIMIT);
                    ms.Close();
                }
            } catch (Exception ex) {
                exMessage = ex.Message;
                return false;
            } finally {
                if (fs != null) {
                    fs.Close();
                }
                if (MethodBlock != null) {
                    MethodBlock.ReleaseMutex();
                }
            }
            return true;
        }
        /// <summary>
        /// Deletes the file for the given date in the output directory, using the fixed MLWReport
        /// prefix; only the date part of ReportCreateDate matters. A missing file counts as
        /// success, and false is returned if the delete throws.
        /// </summary>
        public bool DeleteReport(DateTime ReportCreateDate) {
            if (MethodBlock != null) {
                if (!MethodBlock.WaitOne(60000, false)) {
                    return true;
                }
            }
            string DeleteDate = string.Format("{0:yyyyMMdd}", ReportCreateDate);
            try {
                if (File.Exists(repOutPath + @"\" + repFileName + @"_" + DeleteDate + RepFileExt)) {
                    File.Delete(repOutPath + @"\" + repFileName + @"_" + DeleteDate + RepFileExt);
                }
            } catch (Exception ex) {
                exMessage = ex.Message;
                return false;
            } finally {
                if (MethodBlock != null) {
                    MethodBlock.ReleaseMutex();
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the message stored by the most recent failing call, or an empty string if no
        /// call has failed.
        /// </summary>
        public string GetLastErrorMessage() {
            return exMessage;
        }
    }
}
