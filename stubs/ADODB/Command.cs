// Stand-in for the COM library ADODB (ActiveX Data Objects): Command with positional ? parameters, run on SQLite.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ADODB
{
    public class Command
    {
        public Connection ActiveConnection { get; set; }
        public string CommandText { get; set; } = "";
        public CommandTypeEnum CommandType { get; set; } = CommandTypeEnum.adCmdText;
        public Parameters Parameters { get; } = new Parameters();

        public Parameter CreateParameter(string Name, DataTypeEnum Type, ParameterDirectionEnum Direction, int Size, object Value) =>
            new Parameter { Name = Name, Type = Type, Direction = Direction, Size = Size, Value = Value };

        // Parameters: Type.Missing for the appended ones, or an array of values.
        public Recordset Execute(out object RecordsAffected, ref object Parameters, int Options = -1)
        {
            if (!(ActiveConnection is ConnectionClass cn)) throw Jet.Closed();
            // CommandType and Options are ignored here, so CommandText always runs as SQL text;
            // ADODB honours them, for instance running a bare table name when CommandType is
            // adCmdTable.
            object[] values = Parameters is Array a ? a.Cast<object>().ToArray() : this.Parameters.List.Select(p => p.Value).ToArray();
            return cn.Run(CommandText, values, out RecordsAffected);
        }
    }

    public class Parameters
    {
        internal readonly List<Parameter> List = new List<Parameter>();

        public void Append(object Object) => List.Add((Parameter)Object);
    }

    public class Parameter
    {
        public string Name { get; set; }
        public DataTypeEnum Type { get; set; }
        public ParameterDirectionEnum Direction { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }
    }
}
