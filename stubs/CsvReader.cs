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
        ReplaceByNull
    }

    public class CsvReader : IDisposable
    {
        readonly CsvParser parser;
        string[] headers;
        string[] record;

        // The first line holds the headers; it is read at once, so FieldCount and the headers are
        // known before the first record.
        public CsvReader(TextReader reader, bool hasHeaders)
        {
            CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                // A stray quote inside an unquoted field is kept as text.
                BadDataFound = null
            };
            parser = new CsvParser(reader, config);
            headers = parser.Read() ? parser.Record : new string[0];
        }

        public MissingFieldAction MissingFieldAction { get; set; }

        public int FieldCount
        {
            get { return headers.Length; }
        }

        public string[] GetFieldHeaders()
        {
            return headers;
        }

        public bool ReadNextRecord()
        {
            record = parser.Read() ? parser.Record : null;
            return record != null;
        }

        // A field the record lacks reads as null.
        public string this[int field]
        {
            get { return field < record.Length ? record[field] : null; }
        }

        // Closes the parser and the reader it was given.
        public void Dispose()
        {
            parser.Dispose();
        }
    }
}
