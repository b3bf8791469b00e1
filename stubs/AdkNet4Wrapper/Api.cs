// Stand-in for Visma's AdkNet4Wrapper (the .NET wrapper around Visma Administration's ADK), which no registry serves
// and whose host program cannot run here. It keeps each company's records in memory for the life of the process,
// written only from what ObveBex and LanvoRo call: open/close, data structures, filters, find/first/next, add/update/delete,
// typed field values and rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace AdkNet4Wrapper
{
    public static class Api
    {
        public struct ADKERROR
        {
            public int lRc;
            public int lProgramPart;
            internal string Text, Table, Field, Function;
        }

        public enum ADK_ERROR_TEXT_TYPE { AE_TYP_TEXT, AE_TYP_TABELL, AE_TYP_FALT, AE_TYP_FUNCTION }

        public enum ADK_SORT_ORDER { TIMESTAMP = 220 }

        public enum ADK_PRINT_CHOICE { PAPER, EMAIL, E_INVOICE, PDF }

        private class Record
        {
            public Dictionary<int, object> Values;
            public DateTime Changed;
        }

        private class Data
        {
            public int Db;
            public Dictionary<int, object> Values = new Dictionary<int, object>();
            public List<KeyValuePair<int, string>> Filters = new List<KeyValuePair<int, string>>();
            public bool SortByTimestamp;
            public DateTime? TimestampFrom;
            public List<Record> Found = new List<Record>();
            public int Position;
            public Record Loaded;
        }

        private class RowSet
        {
            public int Handle;
            public List<int> Rows = new List<int>();
        }

        // Database id -> the field that holds the time a record was last changed.
        private static readonly Dictionary<int, int> TimestampFields = new Dictionary<int, int>
        {
            { 0, 94 }, { 1, 75 }, { 6, 137 }, { 7, 49 }, { 8, 43 }, { 9, 49 }, { 10, 21 }, { 11, 22 }, { 12, 54 }, { 13, 2 },
            { 14, 2 }, { 15, 3 }, { 24, 6 }, { 36, 4 }, { 37, 7 }, { 65, 19 }, { 73, 9 }, { 74, 112 }, { 75, 49 }, { 88, 4 }
        };

        private static readonly Dictionary<string, Dictionary<int, List<Record>>> Companies = new Dictionary<string, Dictionary<int, List<Record>>>();
        private static readonly Dictionary<int, object> Handles = new Dictionary<int, object>();
        private static Dictionary<int, List<Record>> openCompany;
        private static DateTime lastChange;
        private static int lastHandle;

        private static ADKERROR Ok => new ADKERROR();

        private static ADKERROR Error(int code, string text, string function, int db = -1)
        {
            return new ADKERROR { lRc = code, Text = text, Function = function, Table = db < 0 ? "" : "Tabell " + db, Field = "" };
        }

        public static string AdkGetErrorText(ADKERROR error, ADK_ERROR_TEXT_TYPE type)
        {
            switch (type)
            {
                case ADK_ERROR_TEXT_TYPE.AE_TYP_TEXT: return error.Text;
                case ADK_ERROR_TEXT_TYPE.AE_TYP_TABELL: return error.Table;
                case ADK_ERROR_TEXT_TYPE.AE_TYP_FALT: return error.Field;
                default: return error.Function;
            }
        }

        public static void AdkGetProgramVersion(out int release, out int version)
        {
            release = 1;
            version = 0;
        }

        /// <summary>
        /// This stub ignores user and password, so the open succeeds whenever both folders exist.
        /// Visma's AdkOpen2 logs in with them and fails on a wrong login.
        /// </summary>
        public static ADKERROR AdkOpen2(string commonPath, string companyPath, string user, string password)
        {
            if (!Directory.Exists(commonPath))
                return Error(2, "Katalogen för gemensamma filer finns inte: " + commonPath, "AdkOpen2");
            if (!Directory.Exists(companyPath))
                return Error(3, "Företagskatalogen finns inte: " + companyPath, "AdkOpen2");
            var key = Path.GetFullPath(companyPath).TrimEnd(Path.DirectorySeparatorChar);
            if (!Companies.TryGetValue(key, out openCompany))
                Companies[key] = openCompany = new Dictionary<int, List<Record>>();
            return Ok;
        }

        public static ADKERROR AdkClose()
        {
            openCompany = null;
            return Ok;
        }

        public static int AdkCreateData(int db)
        {
            return NewHandle(new Data { Db = db });
        }

        /// <summary>Frees a data structure.</summary>
        public static void AdkDeleteStruct(int data)
        {
            Handles.Remove(data);
        }

        /// <summary>A set of <paramref name="count"/> empty row structures of the rows database.</summary>
        public static int AdkCreateDataRow(int rowsDb, int count)
        {
            var set = new RowSet();
            for (int i = 0; i < count; i++)
                set.Rows.Add(AdkCreateData(rowsDb));
            return set.Handle = NewHandle(set);
        }

        /// <summary>The row structure at <paramref name="index"/> of a set of rows.</summary>
        public static int AdkGetDataRow(int rows, int index)
        {
            return ((RowSet)Handles[rows]).Rows[index];
        }

        /// <summary>Puts a set of rows into a collection field.</summary>
        public static ADKERROR AdkSetData(int data, int field, int rows)
        {
            return Set(data, field, Handles[rows] as RowSet);
        }

        /// <summary>The set of rows a collection field holds.</summary>
        public static ADKERROR AdkGetData(int data, int field, out int rows)
        {
            rows = Get(data, field) is RowSet set ? set.Handle : AdkCreateDataRow(0, 0);
            return Ok;
        }

        public static ADKERROR AdkSetStr(int data, int field, string value) => Set(data, field, value);
        public static ADKERROR AdkSetBool(int data, int field, bool value) => Set(data, field, value);
        public static ADKERROR AdkSetDate(int data, int field, DateTime? value) => Set(data, field, value);
        public static ADKERROR AdkSetDouble(int data, int field, double value) => Set(data, field, value);

        public static ADKERROR AdkGetStr(int data, int field, out string value)
        {
            value = Text(Get(data, field));
            return Ok;
        }

        public static ADKERROR AdkGetBool(int data, int field, out bool value)
        {
            value = Get(data, field) as bool? ?? false;
            return Ok;
        }

        public static ADKERROR AdkGetDate(int data, int field, out DateTime? value)
        {
            value = Get(data, field) as DateTime?;
            return Ok;
        }

        public static ADKERROR AdkGetNumeric(int data, int field, out double value)
        {
            value = Get(data, field) as double? ?? 0;
            return Ok;
        }

        /// <summary>
        /// This stub always returns 2, whatever the field. Visma's ADK reports the number of
        /// decimals of the given field.
        /// </summary>
        public static int AdkGetDecimals(int data, int field)
        {
            return 2;
        }

        public static ADKERROR AdkIsFilterable(int data, int field, ref bool filterable)
        {
            filterable = !(TimestampFields.TryGetValue(D(data).Db, out var timestampField) && timestampField == field);
            return Ok;
        }

        public static ADKERROR AdkSetFilter(int data, int field, string value, int option)
        {
            D(data).Filters.Add(new KeyValuePair<int, string>(field, value));
            return Ok;
        }

        public static ADKERROR AdkSetSortOrder(int data, ADK_SORT_ORDER order)
        {
            D(data).SortByTimestamp = order == ADK_SORT_ORDER.TIMESTAMP;
            return Ok;
        }

        public static ADKERROR AdkGetTimestampFieldId(int data, out int field)
        {
            if (!TimestampFields.TryGetValue(D(data).Db, out field))
                return Error(5, "Tabellen har inget tidsstämpelfält", "AdkGetTimestampFieldId", D(data).Db);
            return Ok;
        }

        public static ADKERROR AdkSetTimestamp(int data, int field, DateTime value)
        {
            D(data).TimestampFrom = value;
            return Ok;
        }

        /// <summary>The booking year of a date: its calendar year.</summary>
        public static ADKERROR AdkGetBookingYearId(DateTime date, out string yearId)
        {
            yearId = date.Year.ToString(CultureInfo.InvariantCulture);
            return Ok;
        }

        /// <summary>Loads the first record that the filters match.</summary>
        public static ADKERROR AdkFirst(int data)
        {
            var d = D(data);
            if (openCompany == null)
                return NotOpen("AdkFirst");
            d.Found = Table(d.Db).Where(r => Matches(r, d.Filters)).ToList();
            return Load(d, 0, 78, "AdkFirst");
        }

        /// <summary>
        /// Loads the first record whose values equal those set in the structure and that the filters match; after a
        /// timestamp sort order, only records changed at or after the timestamp, in the order they were changed.
        /// </summary>
        public static ADKERROR AdkFind(int data)
        {
            var d = D(data);
            if (openCompany == null)
                return NotOpen("AdkFind");
            var keys = d.Values.Select(v => new KeyValuePair<int, string>(v.Key, Text(v.Value)));
            var found = Table(d.Db).Where(r => Matches(r, d.Filters) && Matches(r, keys));
            if (d.SortByTimestamp)
                found = found.Where(r => d.TimestampFrom == null || r.Changed >= d.TimestampFrom).OrderBy(r => r.Changed);
            d.Found = found.ToList();
            return Load(d, 0, 78, "AdkFind");
        }

        /// <summary>Loads the next record after the last one that first, find or next loaded.</summary>
        public static ADKERROR AdkNext(int data)
        {
            var d = D(data);
            if (openCompany == null)
                return NotOpen("AdkNext");
            return Load(d, d.Position + 1, 79, "AdkNext");
        }

        /// <summary>Stores the structure as a new record.</summary>
        public static ADKERROR AdkAdd(int data)
        {
            var d = D(data);
            if (openCompany == null)
                return NotOpen("AdkAdd");
            d.Loaded = new Record();
            Store(d);
            Table(d.Db).Add(d.Loaded);
            return Ok;
        }

        /// <summary>Writes the structure back over the record it was loaded from.</summary>
        public static ADKERROR AdkUpdate(int data)
        {
            var d = D(data);
            if (openCompany == null)
                return NotOpen("AdkUpdate");
            if (d.Loaded == null || !Table(d.Db).Contains(d.Loaded))
                return Error(78, "Ingen post är inläst", "AdkUpdate", d.Db);
            Store(d);
            return Ok;
        }

        public static ADKERROR AdkDeleteRecord(int data)
        {
            var d = D(data);
            if (openCompany == null)
                return NotOpen("AdkDeleteRecord");
            if (d.Loaded == null || !Table(d.Db).Remove(d.Loaded))
                return Error(78, "Ingen post är inläst", "AdkDeleteRecord", d.Db);
            d.Loaded = null;
            return Ok;
        }

        private static int NewHandle(object value)
        {
            int handle = ++lastHandle;
            Handles[handle] = value;
            return handle;
        }

        private static Data D(int data) => (Data)Handles[data];

        private static ADKERROR NotOpen(string function) => Error(1, "ADK är inte initierat: inget företag är öppnat", function);

        private static List<Record> Table(int db)
        {
            if (!openCompany.TryGetValue(db, out var table))
                openCompany[db] = table = new List<Record>();
            return table;
        }

        private static ADKERROR Set(int data, int field, object value)
        {
            D(data).Values[field] = value;
            return Ok;
        }

        private static object Get(int data, int field)
        {
            D(data).Values.TryGetValue(field, out var value);
            return value;
        }

        private static string Text(object value)
        {
            switch (value)
            {
                case DateTime date: return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case IFormattable number: return number.ToString(null, CultureInfo.InvariantCulture);
                default: return value?.ToString() ?? "";
            }
        }

        private static bool Matches(Record record, IEnumerable<KeyValuePair<int, string>> filters)
        {
            return filters.All(f => record.Values.TryGetValue(f.Key, out var value) && string.Equals(Text(value), f.Value, StringComparison.OrdinalIgnoreCase));
        }

        private static ADKERROR Load(Data d, int position, int endCode, string function)
        {
            d.Position = position;
            if (position >= d.Found.Count)
            {
                d.Loaded = null;
                return Error(endCode, endCode == 78 ? "Inga data hittades" : "Det finns inga fler poster inom sökvillkoren", function, d.Db);
            }
            d.Loaded = d.Found[position];
            d.Values = d.Loaded.Values.ToDictionary(v => v.Key, v => v.Value is List<Dictionary<int, object>> rows ? CopyRows(rows) : v.Value);
            return Ok;
        }

        private static void Store(Data d)
        {
            var now = DateTime.UtcNow;
            d.Loaded.Changed = lastChange = now > lastChange ? now : lastChange.AddTicks(1);
            if (TimestampFields.TryGetValue(d.Db, out var timestampField))
                d.Values[timestampField] = d.Loaded.Changed;
            d.Loaded.Values = d.Values.ToDictionary(v => v.Key, v => v.Value is RowSet set ? set.Rows.Select(r => new Dictionary<int, object>(D(r).Values)).ToList() : v.Value);
        }

        private static RowSet CopyRows(List<Dictionary<int, object>> rows)
        {
            var set = new RowSet();
            foreach (var row in rows)
                set.Rows.Add(NewHandle(new Data { Values = new Dictionary<int, object>(row) }));
            set.Handle = NewHandle(set);
            return set;
        }
    }
}
