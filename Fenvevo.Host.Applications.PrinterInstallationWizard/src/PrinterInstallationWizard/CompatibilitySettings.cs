/*
 * A dialog that edits a CompatibilitySettingsObject: three option checkboxes, a reset-to-default
 * checkbox and a list of bin items whose numeric values can be changed. On Load, ShowData copies
 * the flags into the checkboxes and fills the list from a copy of BinList, so Apply changes only
 * that copy. ButtonOkClick calls SaveData, which writes the flags back and replaces the contents
 * of BinList with the copies, then closes the dialog with OK. Settings must be assigned before the
 * form loads, because ShowData reads it; Cancel writes nothing back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fenvevo.Device.Applications.CommonDeviceProperties;
using Fenvevo.Host.Applications.PrinterInstallationWizard.Resources;
using Fenvevo.Host.HostController;

namespace Fenvevo.Host.Applications.PrinterInstallationWizard
{
	public partial class CompatibilitySettings : Form
	{
		private string _hostName;
		private string _printerName;
		private CompatibilitySettingsObject _compatibilitySettings;
		/// <summary>
		/// The BINITEM behind the selected row. It is an element of _binItemsCopy and also the
		/// row's Tag, so Apply edits the copy that SaveData later stores.
		/// </summary>
		private BINITEM _currentEnumItem;
		private List<BINITEM> _binItemsCopy;

		/// <summary>
		/// Setting false hides the bin panel, shrinks the form by that panel's height and disables
		/// reset-to-default. Setting true only shows the panel.
		/// </summary>
		public bool IsAfterInstallation { set { pnlEnumeration.Visible = value; if (!value) { Height -= pnlEnumeration.Height; cbReserToDefault.Enabled = false; } } }
		/// <summary>
		/// Setting true hides the face-up checkbox and takes 40 pixels off both the form and the
		/// checkbox panel.
		/// </summary>
		public bool IsFaceUpReversePageOrderDisabled { get { return chkDisableFaceUp.Visible; } set { if (value) { Height -= 40; pnlCheckBoxes.Height -= 40; } chkDisableFaceUp.Visible = !value; } }
		public CompatibilitySettingsObject Settings { get { return _compatibilitySettings; } set { _compatibilitySettings = value; } }
		
		public CompatibilitySettings()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
		}
		
		public CompatibilitySettings(string hostName, string printerName) : this()
		{
			_hostName = hostName;
			_printerName = printerName;
		}
		
		private void ShowData()
		{
			chkCombineSource.Checked = _compatibilitySettings.CombineSourceMediaList;
			chkDisableFaceUp.Checked = _compatibilitySettings.DisableFaceUp;
			chkIgnoreAppCollation.Checked = _compatibilitySettings.IgnoreAppCollate;
			cbReserToDefault.Checked = _compatibilitySettings.ResetToDefault;
			// Edits go to copies, so values applied in the list are dropped if the dialog is
			// cancelled.
			_binItemsCopy = CreateBinItemsCopy(_compatibilitySettings.BinList);
			foreach (BINITEM item in _binItemsCopy)
			{
				string itemName = DeviceSettingsHelper.GetLocalizedString(item.name);
				ListViewItem lvi = new ListViewItem(String.Format("{0}:", itemName));
				lvi.Tag = item;
				// The second column shows the value in angle brackets; for example, a value of
				// "260" is shown as "<260>".
				lvi.SubItems.Add(String.Format("<{0}>", item.value));
				lsvEnumeration.Items.Add(lvi);
			}
			if (_binItemsCopy.Count > 0)
			{
				// Selecting the first row raises SelectedIndexChanged, which loads that row's
				// value into the text box.
				lsvEnumeration.Items[0].Selected = true;
			}
		}
		
		private List<BINITEM> CreateBinItemsCopy(List<BINITEM> binItems)
		{
			List<BINITEM> binItemsCopy = new List<BINITEM>();
			foreach (BINITEM item in binItems)
			{
				BINITEM itemCopy = new BINITEM();
				itemCopy.id = item.id;
				itemCopy.name = item.name;
				itemCopy.value = item.value;
				binItemsCopy.Add(itemCopy);
			}
			return binItemsCopy;
		}
		
		private void SaveData()
		{
			_compatibilitySettings.CombineSourceMediaList = chkCombineSource.Checked;
			_compatibilitySettings.DisableFaceUp = chkDisableFaceUp.Checked;
			_compatibilitySettings.IgnoreAppCollate = chkIgnoreAppCollation.Checked;
			_compatibilitySettings.ResetToDefault = cbReserToDefault.Checked;
			// BinList is cleared and refilled in place, so any holder of the same list instance
			// sees the edited items.
			_compatibilitySettings.BinList.Clear();
			foreach (BINITEM item in _binItemsCopy)
			{
				_compatibilitySettings.BinList.Add(item);
			}
		}
		
		void ButtonOkClick(object sender, EventArgs e)
		{
			SaveData();
			this.DialogResult = DialogResult.OK;
		}
		void ListViewEnumerationSelectedIndexChanged(object sender, EventArgs e)
		{
			ListView.SelectedListViewItemCollection selectedItems = lsvEnumeration.SelectedItems;
			if (selectedItems.Count == 1)
			{
				_currentEnumItem = (BINITEM)selectedItems[0].Tag;
				btnApply.Enabled = false;
				// The handler is detached while the text is set, so loading a row's value does not
				// rerun validation or show the error tooltip. Apply stays disabled until the user
				// types.
				txtEnumeratedValue.TextChanged -= TextBoxEnumeratedValueTextChanged;
				txtEnumeratedValue.Text = _currentEnumItem.value;
				txtEnumeratedValue.TextChanged += TextBoxEnumeratedValueTextChanged;
			}
		}

		private bool IsExistsEnumValue(string enumValue)
		{
			foreach (BINITEM item in _binItemsCopy)
			{
				if (item.value == enumValue)
				{
					return true;
				}
			}
			return false;
		}
		void TextBoxEnumeratedValueTextChanged(object sender, EventArgs e)
		{
			string newEnumValue = txtEnumeratedValue.Text.Trim();
			int intEnumValue;
			// Apply is enabled only for an integer that differs from the current item's value and
			// is used by no bin item. For example, with values "1" and "2", typing "2" on the
			// first item leaves Apply disabled.
			if (!String.IsNullOrEmpty(newEnumValue) && Int32.TryParse(newEnumValue, out intEnumValue))
			{
				if (_currentEnumItem != null)
				{
					btnApply.Enabled = (newEnumValue != _currentEnumItem.value) && !IsExistsEnumValue(newEnumValue);
				}
				else
				{
					btnApply.Enabled = !IsExistsEnumValue(newEnumValue);
				}
			}
			else
			{
				btnApply.Enabled = false;
				toolTipErrorMessage.Show(LocalizeManager.GetLocalized("unacceptable_character_message"), txtEnumeratedValue,15);
				toolTipErrorMessage.Show(LocalizeManager.GetLocalized("unacceptable_character_message"), txtEnumeratedValue,1000);
			}
		}

		void ButtonApplyClick(object sender, EventArgs e)
		{
			string newEnumValue = txtEnumeratedValue.Text.Trim();
			ListView.SelectedListViewItemCollection selectedItems = lsvEnumeration.SelectedItems;
			if (selectedItems.Count == 1)
			{
				// Apply is enabled only after TryParse succeeded. Values above 65535 are clamped
				// to 65535, and setting the text raises TextChanged again. If 65535 is already
				// used by an item, the method returns without changing the row.
				if (Int32.Parse(newEnumValue) > 65535)
				{
					newEnumValue = "65535";
					txtEnumeratedValue.Text = "65535";
					toolTipWrongValue.Show(LocalizeManager.GetLocalized("enum_val_out_of_range"), txtEnumeratedValue,2000);
					// The clamped value must be unused too.
					if (IsExistsEnumValue(newEnumValue))
					{
						return;
					}
				}
				selectedItems[0].SubItems[1].Text = String.Format("<{0}>", newEnumValue);
				_currentEnumItem.value = newEnumValue;
				btnApply.Enabled = false;
			}
		}
		
		void CompatibilitySettingsLoad(object sender, EventArgs e)
		{
			ShowData();
			this.ActiveControl = lsvEnumeration;		
		}
	
		void TextBoxEnumeratedValueKeyPress(object sender, KeyPressEventArgs e)
		{
			// Blocks any key that is neither a digit nor a control key such as Backspace. Pasted
			// text is still checked by TextChanged.
			if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled = true;
				toolTipErrorMessage.Show(LocalizeManager.GetLocalized("unacceptable_character_message"), txtEnumeratedValue, 15);
				toolTipErrorMessage.Show(LocalizeManager.GetLocalized("unacceptable_character_message"), txtEnumeratedValue, 1000);
			}
		}
		
		void cbReserToDefault_CheckedChanged(object sender, EventArgs e)
		{
			// While reset-to-default is checked, the bin panel and the option checkboxes are
			// disabled.
			pnlEnumeration.Enabled = pnlCheckBoxes.Enabled = !(sender as CheckBox).CheckState.Equals(CheckState.Checked);
		}
	}
}
