using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Galleto.Forms.PopupForms;
using Galleto.Types.Enums;

namespace Galleto.Helpers
{
    /// <summary>
    /// UI helper class
    /// </summary>
    public static class UIHelper
    {
        #region methods
        /// <summary>
        /// Populates combobox for Enums.
        /// That params should be sent by lang, because dll's can't use lang property.
        /// </summary>
        /// <param name="cbox">ComboBox</param>
        /// <param name="enumType">Enum type</param>
        /// <param name="selectedValue">Selected value</param>
        /// <param name="translateDescription">Whether to translate description</param>
        /// <param name="addDummyNode">Whether to add dummy node</param>
        /// <param name="exceptionalKeys">Exceptional keys</param>
        public static void PopulateEnumComboboxItems(ComboBox cbox, Type enumType, int? selectedValue = null, bool translateDescription = true, bool addDummyNode = false, int[] exceptionalKeys = null)
        {
            Array values = Enum.GetValues(enumType);

            if (values != null)
            {
                ComboboxItem selectedItem = null;
                List<ComboboxItem> itemList = new List<ComboboxItem>();

                if (addDummyNode)
                {
                    ComboboxItem dummyItem = new ComboboxItem
                    {
                        Key = null,
                        Value = ""
                    };
                    itemList.Add(dummyItem);
                }

                foreach (var value in values)
                {
                    if (CheckExceptionalKeys(exceptionalKeys, (int)Enum.Parse(enumType, value.ToString())))
                    {
                        ComboboxItem newItem = new ComboboxItem();
                        string desc = string.Empty;
                        DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                        if (attributes.Length > 0 && !string.IsNullOrEmpty(attributes[0].Description))
                        {
                            if (translateDescription)
                            {
                                desc = LanguageHelper.GetText(attributes[0].Description);
                            }
                            else
                            {
                                desc = attributes[0].Description;
                            }
                        }
                        else
                        {
                            desc = value.ToString();
                        }
                        newItem.Key = (int)Enum.Parse(enumType, value.ToString());
                        newItem.Value = desc;
                        itemList.Add(newItem);

                        if (newItem.Key == selectedValue)
                        {
                            selectedItem = newItem;
                        }
                    }
                }

                cbox.DataSource = itemList;
                cbox.DisplayMember = "Value";
                cbox.ValueMember = "Key";
                cbox.SelectedItem = selectedItem;
            }
        }

        /// <summary>
        /// Checks exceptional keys
        /// </summary>
        /// <param name="exceptionalKeys">Exceptional keys</param>
        /// <param name="key">Key</param>
        /// <returns>True if exceptinal key is not found, otherwise false</returns>
        private static bool CheckExceptionalKeys(int[] exceptionalKeys, int key)
        {
            if (exceptionalKeys != null)
            {
                foreach (var excpKey in exceptionalKeys)
                {
                    if (excpKey == key)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Populates combobox column for Enums.
        /// That params should be sent by lang, because dll's can't use lang property.
        /// </summary>
        /// <param name="column">DataGridView combobox column</param>
        /// <param name="enumType">Enum type</param>
        /// <param name="translateDescription">Whether to translate description</param>
        public static void PopulateEnumComboboxItems(DataGridViewComboBoxColumn column, Type enumType, bool translateDescription = true)
        {
            Array values = Enum.GetValues(enumType);

            if (values != null)
            {
                List<ComboboxItem> itemList = new List<ComboboxItem>();

                foreach (var value in values)
                {
                    ComboboxItem newItem = new ComboboxItem();
                    string desc = string.Empty;
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (attributes.Length > 0 && !string.IsNullOrEmpty(attributes[0].Description))
                        if (translateDescription)
                        {
                            desc = LanguageHelper.GetText(attributes[0].Description);
                        }
                        else
                        {
                            desc = attributes[0].Description;
                        }
                    else
                    {
                        desc = value.ToString();
                    }
                    newItem.Key = (int)Enum.Parse(enumType, value.ToString());
                    newItem.Value = desc;
                    itemList.Add(newItem);
                }

                column.DataSource = itemList;
                column.DisplayMember = "Value";
                column.ValueMember = "Key";
            }
        }

        /// <summary>
        /// Shows a dialogbox for client
        /// </summary>
        /// <param name="message">The message to display</param>
        /// <param name="type">Type of the message information/warning/error/confirmation</param>
        /// <param name="mode">Type of the button combination to display</param>
        /// <param name="title">The title to display</param>
        /// <returns></returns>
        public static GalletoDialogResult ShowDialogMessageBox(string message, MessageType type = MessageType.Information, MessageBoxMode mode = MessageBoxMode.Information, string title = null)
        {
            GalletoDialogResult result = new GalletoDialogResult();
            message = LanguageHelper.GetText(message);
            if (string.IsNullOrEmpty(title))
            {
                switch (type)
                {
                    case MessageType.Information:
                        title = LanguageHelper.GetText("Information");
                        break;
                    case MessageType.Error:
                        title = LanguageHelper.GetText("Error");
                        break;
                    case MessageType.Confirmation:
                        title = LanguageHelper.GetText("Confirmation");
                        break;
                    case MessageType.Warning:
                        title = LanguageHelper.GetText("Warning");
                        break;
                    default:
                        break;
                }
            }
            else
            {
                title = LanguageHelper.GetText(title);
            }

            using (frmDialogBox dialog = new frmDialogBox(message, type, mode, title))
            {
                result.FormDialogResult = dialog.ShowDialog();
                result.InputValue = dialog.InputValue;
            }

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Combobox item class
    /// </summary>
    class ComboboxItem
    {
        #region properties
        /// <summary>
        /// Gets or sets the key
        /// </summary>
        public int? Key { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }
        #endregion
    }

    /// <summary>
    /// Class for Galleto Dialog Box result
    /// </summary>
    public class GalletoDialogResult
    {
        #region properties
        /// <summary>
        /// Gets or sets the Galleto dialog result
        /// </summary>
        public DialogResult? FormDialogResult { get; set; }

        /// <summary>
        /// Gets or sets the input value
        /// </summary>
        public string InputValue { get; set; }
        #endregion
    }
}
