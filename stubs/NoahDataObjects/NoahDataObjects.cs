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
        /// <summary>
        /// The Noah data format codes (Himsa.Noah.Common.DATAFORMATENUM): a JPEG image is IMAGEV1
        /// (shown in a window), a PDF is PDFV1. No code names RTF, so Rtf stays apart from them.
        /// </summary>
        public enum DataFormat { Jpg = 700, Pdf = 600, Rtf = 2 }

        public byte[] Data;
        public DateTime CreateDate;
        public DateTime LastModifiedDate;
        public DataFormat Format;
        public int Version;
    }
}
