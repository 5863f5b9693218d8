using System.Data;

namespace FT.TradingBL
{
    public class Template
    {
        public string TemplateName;
        public string SortColumnId;
        public bool IsDefault;
        // ColumnId, ColumnName in SeqNo order.
        public DataTable Columns;
    }
}
