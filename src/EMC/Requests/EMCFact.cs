using MongoDB.Bson.Serialization.Attributes;

namespace UMKBRequests.EMC.Requests
{
    /// <summary>
    /// A fact within a subject: the subject's id, levels, values and value table, and three
    /// numbers of its own.
    /// </summary>
    public class EMCFact : EMCSubject
    {
        [BsonElement][BsonIgnoreIfNull]
        public double? value_a { get; set; }

        [BsonElement][BsonIgnoreIfNull]
        public double? value_b { get; set; }

        [BsonElement][BsonIgnoreIfNull]
        public double? value_c { get; set; }
    }

    /// <summary>
    /// One cell of a value table: its place (row, column), value, unit and field name.
    /// </summary>
    public class EMCValTab
    {
        public int type { get; set; }
        public int? row { get; set; }
        public int? column { get; set; }
        public int? unit_1 { get; set; }
        public double? value_1 { get; set; }
        public string field { get; set; }
    }
}
