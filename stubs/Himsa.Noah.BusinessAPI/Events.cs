// Stand-in for Noah 4's events to the business system: Noah tells it when a module adds or changes
// an action of the current patient. The stand-in watches the Noah store file for that.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NoahStore;

namespace Himsa.Noah.BusinessAPI
{
    public partial class BusinessAPI
    {
        private class EventArg : IBusinessAPIEventArg
        {
            public BusinessAPIEventType EventType { get; set; }
        }

        private FileSystemWatcher watcher;
        private Dictionary<int, DateTime> seenActions;

        private void watchStore()
        {
            string path = Path.GetFullPath(Store.FilePath);
            seenActions = currentActions();
            watcher = new FileSystemWatcher(Path.GetDirectoryName(path), Path.GetFileName(path));
            watcher.Changed += (sender, e) => storeChanged();
            watcher.Renamed += (sender, e) => storeChanged(); // a save renames its new file over the store
            watcher.EnableRaisingEvents = true;
        }

        private Dictionary<int, DateTime> currentActions()
        {
            Patient patient = CurrentPatient;
            return patient == null ? new Dictionary<int, DateTime>()
                : patient.Sessions.SelectMany(s => s.Actions).ToDictionary(a => a.ID, a => a.LastModifiedDate);
        }

        private void storeChanged()
        {
            Dictionary<int, DateTime> actions, seen = seenActions;
            try
            {
                actions = currentActions();
            }
            catch (Exception)
            {
                return; // the store could not be read: this change is skipped, the next one is read
            }
            seenActions = actions;
            if (BusinessAPIEvent == null)
                return;
            if (actions.Keys.Any(id => !seen.ContainsKey(id)))
                BusinessAPIEvent(new EventArg { EventType = BusinessAPIEventType.ActionAdded });
            else if (actions.Any(a => seen.ContainsKey(a.Key) && seen[a.Key] != a.Value))
                BusinessAPIEvent(new EventArg { EventType = BusinessAPIEventType.ActionUpdated });
        }
    }
}
