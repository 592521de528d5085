using System;
using Module.Classes.Utils;

namespace Module.Classes.ValueHolders
{
    /// <summary>
    /// A Noah action as listed by the module. A new ActionVO holds no action (an empty slot).
    /// </summary>
    public class ActionVO
    {
        public Himsa.Noah.Modules.Action action;

        public ActionVO()
        {
        }

        public ActionVO(Himsa.Noah.Modules.Action pAction)
        {
            action = pAction;
        }

        /// <summary>
        /// Two ActionVOs are equal when they hold the same Noah action (same Id).
        /// </summary>
        public override bool Equals(object obj)
        {
            ActionVO other = obj as ActionVO;
            if (other == null || other.action == null || action == null)
            {
                return false;
            }
            return other.action.Id == action.Id;
        }

        public override int GetHashCode()
        {
            return action == null ? 0 : action.Id;
        }

        /// <summary>
        /// The text shown in the impedance list: creation date and time, then the description.
        /// </summary>
        public override string ToString()
        {
            if (action == null)
            {
                return String.Empty;
            }
            return DateHelper.convertToFullUserDateFormat(action.CreateDate) + ": " + action.Description;
        }
    }
}
