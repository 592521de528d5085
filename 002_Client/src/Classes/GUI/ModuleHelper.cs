using System;
using System.Collections.Generic;
using Client.Classes.Utils;

namespace Client.Classes.GUI
{
  /// <summary>
  /// The order of the Noah module buttons, per Noah user: kept through RegistryHelper under
  /// MODULE_ORDER_KEY, one value per user ID holding the module IDs separated by commas.
  /// </summary>
  public class ModuleHelper
  {
    public const string MODULE_ORDER_KEY = @"SOFTWARE\SelveRen\Noah Cloud\ModuleOrder";

    /// <summary>
    /// The saved order of module IDs; empty when the user has saved none.
    /// </summary>
    public static List<int> getModuleOrder(int pUserID)
    {
      List<int> result = new List<int>();
      string order = RegistryHelper.getRegistryValue(MODULE_ORDER_KEY, pUserID.ToString(), string.Empty);
      foreach (string moduleID in order.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
      {
        result.Add(Convert.ToInt32(moduleID));
      }
      return result;
    }

    public static void saveModuleOrder(int pUserID, List<int> pModuleOrder)
    {
      RegistryHelper.setRegistryValue(MODULE_ORDER_KEY, pUserID.ToString(), string.Join(",", pModuleOrder));
    }
  }
}
