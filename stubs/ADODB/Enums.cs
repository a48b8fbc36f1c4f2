// Stand-in for the COM library ADODB (ActiveX Data Objects) over SQLite: the enum values the program uses.
namespace ADODB
{
    public enum CursorTypeEnum { adOpenUnspecified = -1, adOpenStatic = 3 }

    public enum LockTypeEnum { adLockUnspecified = -1, adLockPessimistic = 2 }

    public enum PositionEnum { adPosUnknown = -1, adPosBOF = -2, adPosEOF = -3 }

    public enum CommandTypeEnum { adCmdText = 1 }

    public enum SearchDirectionEnum { adSearchForward = 1 }

    public enum ParameterDirectionEnum { adParamInput = 1 }

    public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1 }

    public enum AffectEnum { adAffectCurrent = 1 }

    public enum DataTypeEnum { adInteger = 3, adDate = 7, adVarWChar = 202 }
}
