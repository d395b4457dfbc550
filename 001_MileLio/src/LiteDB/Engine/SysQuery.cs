using System.Collections.Generic;

namespace LiteDB.Engine
{
    /// <summary>
    /// System collection "$query": it runs the SQL text passed as its option and returns each
    /// result row as a document.
    /// </summary>
    internal class SysQuery : SystemCollection
    {
        private readonly ILiteEngine _engine;

        public SysQuery(ILiteEngine engine) : base("$query")
        {
            _engine = engine;
        }

        public override IEnumerable<BsonDocument> Input(BsonValue options)
        {
            var query = options?.AsString ?? throw new LiteException(0, "Collection $query(sql) requires `sql` string parameter");

            var sql = new SqlParser(_engine, new Tokenizer(query), null);

            // The reader is disposed when enumeration ends or the enumerator is disposed early.
            using (var reader = sql.Execute())
            {
                while (reader.Read())
                {
                    var value = reader.Current;
                    // Rows that aren't documents are wrapped so every row is a document; a scalar
                    // 5 becomes { expr: 5 }.
                    var doc = value.IsDocument ? value.AsDocument : new BsonDocument { ["expr"] = value };

                    yield return doc;
                }
            }
        }
    }
}
