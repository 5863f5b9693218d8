/*
 * Result holder that pairs a success flag with the query's DataSet.
 */
using System.Data;

namespace FT.GenericBL
{
    public class GenericResponse
    {
        public bool ResponseStatus;
        public DataSet ResponseDataset;
    }
}
