/*
 * Lists the modules Noah marks as shown, in the current user's saved order, and lets Up and Down
 * move the selected one. On Save it writes the whole list's module IDs through ModuleHelper and
 * closes with OK; Cancel closes without saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Himsa.Noah.BusinessAPI;

namespace Client.Classes.GUI
{
  /// <summary>
  /// Orders the Noah modules shown as buttons in the main window and saves the order for the
  /// current Noah user (ModuleHelper).
  /// </summary>
  public class frmModules : Form
  {
    private BusinessAPI businessAPI;
    private ListBox lstModules = new ListBox();

    public frmModules(BusinessAPI pBusinessAPI)
    {
      businessAPI = pBusinessAPI;

      lstModules.Dock = DockStyle.Fill;
      // The list holds the Module objects themselves and shows their Name, so Save can read their
      // IDs back.
      lstModules.DisplayMember = "Name";
      List<int> moduleOrder = ModuleHelper.getModuleOrder(businessAPI.CurrentUser.UserID);
      // Saved modules first in their saved order, the others after them in Noah's order.
      foreach (Himsa.Noah.BusinessAPI.Module module in businessAPI.Modules.Where(m => m.Show).OrderBy(m => moduleOrder.Contains(m.ModuleID) ? moduleOrder.IndexOf(m.ModuleID) : int.MaxValue))
      {
        lstModules.Items.Add(module);
      }

      FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
      pnlButtons.Dock = DockStyle.Right;
      pnlButtons.FlowDirection = FlowDirection.TopDown;
      pnlButtons.Width = 90;
      pnlButtons.Controls.Add(buildButton("Up", (s, e) => moveModule(-1)));
      pnlButtons.Controls.Add(buildButton("Down", (s, e) => moveModule(1)));
      pnlButtons.Controls.Add(buildButton("Save", btnSave_Click));
      pnlButtons.Controls.Add(buildButton("Cancel", (s, e) => Close()));

      Controls.Add(lstModules);
      Controls.Add(pnlButtons);
      Text = "Module Ordering";
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new System.Drawing.Size(360, 300);
    }

    private static Button buildButton(string pText, EventHandler pClick)
    {
      Button b = new Button();
      b.Text = pText;
      b.Width = 80;
      b.Click += pClick;
      return b;
    }

    /// <summary>
    /// pStep is -1 for Up and 1 for Down; a move past either end or with nothing selected does
    /// nothing, so Up on index 0 gives -1 and is ignored.
    /// </summary>
    private void moveModule(int pStep)
    {
      int index = lstModules.SelectedIndex;
      if (index >= 0 && index + pStep >= 0 && index + pStep < lstModules.Items.Count)
      {
        object module = lstModules.Items[index];
        lstModules.Items.RemoveAt(index);
        lstModules.Items.Insert(index + pStep, module);
        // Reselecting the moved module lets repeated clicks keep moving it.
        lstModules.SelectedIndex = index + pStep;
      }
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      // Only shown modules are saved, so any others fall to the end, in Noah's order, when the
      // form is next opened.
      ModuleHelper.saveModuleOrder(businessAPI.CurrentUser.UserID, lstModules.Items.Cast<Himsa.Noah.BusinessAPI.Module>().Select(m => m.ModuleID).ToList());
      DialogResult = DialogResult.OK;
      Close();
    }
  }
}
