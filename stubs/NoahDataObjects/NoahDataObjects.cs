// Stand-in for Noah 4's NoahDataObjects assembly: the plain data records (Action, Session, FastView)
// that Back end fills when it reads an .nhax export and its database provider gives Noah. Only the
// members Back end uses.
using System;

namespace NoahDataObjects
{
    [Serializable]
    public class Action
    {
        public int ID;
        public int SessionID;
        public byte[] PublicData;
        public byte[] PrivateData;
        public int[] References;
        public string UserInitials;
        public int ModuleID;
        public DateTime CreateDate;
        public DateTime LastModifiedDate;
        public short DeviceType;
        public string Description;
        public short DataTypeCode;
        public short DataFmtStd;
        public short DataFmtExt;
        public bool Hidden;
        public bool Removed;
        public DateTime ActionGroup;
        public Guid ActionGUID;
    }

    [Serializable]
    public class Session
    {
        public int ID;
        public int PatientID;
        public DateTime CreateDate;
    }

    [Serializable]
    public class FastView
    {
        public enum DataFormat { Jpg, Pdf, Rtf }

        public byte[] Data;
        public DateTime CreateDate;
        public DateTime LastModifiedDate;
        public DataFormat Format;
        public int Version;
    }
}
