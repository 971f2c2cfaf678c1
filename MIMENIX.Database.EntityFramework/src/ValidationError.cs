/*
 * A serializable record of one validation failure: the table and column involved, the message, a
 * minimum and maximum bound, and the offending value.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace MIMENIX.Database.EntityFramework
{
    [Serializable()]
    public class ValidationError
    {
        public string Table { get; set;  }
        public string Column { get; set; }
        public string Error { get; set; }
        public Int32 Minimum { get; set; }
        public Int32 Maximum { get; set; }
        public Object Value { get; set; }
    }
}
