// Stand-in for Noah 4's NoahDataInterfaces: the contract between Noah and the database provider it
// is set up with, the provider's error and the patient record Noah hands out.
using System;

namespace Noah.Interfaces
{
    /// <summary>
    /// A database provider: takes the login string, Noah's current patient and the business system's
    /// commands, and gives Noah a patient's sessions and actions.
    /// </summary>
    public interface INoahDataProvider
    {
        void DataAccessNoLogin(string loginString);
        void SetCurrentPatientID(int patientID);
        void HandleNoahData(ref object data);
        NoahDataObjects.Session[] GetSessions(int patientID);
        /// <summary>The patient's actions, as the login string's display option asks.</summary>
        NoahDataObjects.Action[] GetActions(int patientID);
    }
}

namespace NoahDataInterfaces
{
    public class NoahDatabaseException : Exception
    {
        public NoahDatabaseException(string message) : base(message) { }
    }
}

namespace NoahDataInterfaces.Domain
{
    public class PatientData
    {
        public int ID;
        public Guid PatientGUID;
        public string FirstName, MiddleName, LastName;
    }
}
