using System;
using System.Collections.Generic;

namespace Module.Classes.ValueHolders
{
    /// <summary>
    /// An audiogram with the left and right impedance measured with it. Listed by the main form
    /// (description), exported from the three slots, and built by VisitConverter on import,
    /// where actions holds the new Noah actions to save.
    /// </summary>
    public class ActionGroupVO
    {
        public ActionVO audiogram = new ActionVO();
        public ActionVO leftImpedance = new ActionVO();
        public ActionVO rightImpedance = new ActionVO();
        public String description;
        public List<Himsa.Noah.Modules.Action> actions = new List<Himsa.Noah.Modules.Action>();

        public override string ToString()
        {
            return description;
        }
    }
}
