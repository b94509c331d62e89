// Working replacement of LumenWorks.Framework.IO.Csv.CsvReader (LumenWorks' fast CSV reader),
// with the members the CSV import uses. The parsing itself is done by the CsvHelper package:
// fields are separated by commas and may be quoted, with doubled quotes and line breaks inside.
using System;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
    // What a record that has fewer fields than FieldCount gives for the fields it lacks.
    public enum MissingFieldAction
    {
        ParseError,
        ReplaceByEmpty,
        ReplaceByNull
    }

    public class CsvReader
    {
        readonly CsvParser parser;
        readonly bool hasHeaders;
        bool started;
        int fieldCount;
        string[] headers = new string[0];
        string[] pending;
        string[] record;

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                // A stray quote inside an unquoted field is kept as text, as LumenWorks does.
                BadDataFound = null
            };
            parser = new CsvParser(reader, config);
            this.hasHeaders = hasHeaders;
        }

        public MissingFieldAction MissingFieldAction { get; set; }

        // The number of header fields, or of fields in the first record when there are no headers.
        public int FieldCount
        {
            get
            {
                Start();
                return fieldCount;
            }
        }

        public string[] GetFieldHeaders()
        {
            Start();
            return (string[])headers.Clone();
        }

        public bool ReadNextRecord()
        {
            Start();
            if (pending != null)
            {
                record = pending;
                pending = null;
                return true;
            }
            record = parser.Read() ? parser.Record : null;
            return record != null;
        }

        public string this[int field]
        {
            get
            {
                if (record == null)
                {
                    throw new InvalidOperationException("There is no current record; call ReadNextRecord first.");
                }
                if (field < 0 || field >= fieldCount)
                {
                    throw new ArgumentOutOfRangeException("field", field, "The field index is outside the record.");
                }
                if (field < record.Length)
                {
                    return record[field];
                }
                switch (MissingFieldAction)
                {
                    case MissingFieldAction.ReplaceByNull:
                        return null;
                    case MissingFieldAction.ReplaceByEmpty:
                        return string.Empty;
                    default:
                        throw new InvalidDataException("Record " + parser.Row + " has no field " + field + ".");
                }
            }
        }

        // Reads the first line, so that the headers and the field count are known before the
        // first record is asked for.
        void Start()
        {
            if (started)
            {
                return;
            }
            started = true;
            if (!parser.Read())
            {
                return;
            }
            string[] first = parser.Record;
            fieldCount = first.Length;
            if (hasHeaders)
            {
                headers = first;
            }
            else
            {
                pending = first;
            }
        }
    }
}
