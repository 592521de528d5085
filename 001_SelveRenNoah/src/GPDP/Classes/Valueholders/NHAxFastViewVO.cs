/*
 * Wraps one NoahDataObjects FastView for serialization. The FastView is given to the constructor
 * and read or replaced through actionFastView, and NhaxActionVO holds it through its fastView
 * property.
 */
using NoahDataObjects;

namespace SelveRen.Noah.GPDP.Classes.Valueholders
{
    [System.Serializable]
    public class NhaxFastViewVO
    {
        FastView ActionFastView;

        public NhaxFastViewVO(FastView pFastView)
        {
            this.actionFastView = pFastView;
        }

        public NoahDataObjects.FastView actionFastView { get => ActionFastView; set => ActionFastView = value; }
    }
}
