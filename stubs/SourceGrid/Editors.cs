// Stand-in for SourceGrid (DevAge's grid library, an outside library that can't be had here): cell editors.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace SourceGrid.Cells.Editors
{
    /// <summary>Edits a cell in a Windows Forms control laid over it; Validated follows each committed edit.</summary>
    public abstract class EditorBase
    {
        readonly Type valueType;
        protected EditorBase(Type valueType) { this.valueType = valueType; }
        public EditableMode EditableMode { get; set; }
        public event CellContextEventHandler Validated;
        internal abstract Control EditControl { get; }
        internal void OnValidated(CellContextEventArgs e) => Validated?.Invoke(this, e);

        /// <summary>The edited text as the editor's value type; false when it does not convert.</summary>
        internal bool TryGetValue(out object value)
        {
            string text = EditControl.Text;
            value = text;
            if (valueType == null || valueType == typeof(string)) return true;
            TypeConverter converter = TypeDescriptor.GetConverter(valueType);
            if (!converter.CanConvertFrom(typeof(string))) return true;
            if (text.Trim() == "") { value = null; return true; }
            try { value = converter.ConvertFromString(text); return true; }
            catch (Exception) { return false; }
        }
    }

    public class TextBox : EditorBase
    {
        public TextBox(Type valueType) : base(valueType) { }
        public System.Windows.Forms.TextBox Control { get; } = new System.Windows.Forms.TextBox { BorderStyle = BorderStyle.None };
        internal override Control EditControl => Control;
    }

    public class ComboBox : EditorBase
    {
        readonly System.Windows.Forms.ComboBox combo = new System.Windows.Forms.ComboBox();
        ICollection standardValues;
        public ComboBox(Type valueType) : base(valueType) { }
        /// <summary>The values offered in the drop-down list; other text may be typed.</summary>
        public ICollection StandardValues
        {
            get => standardValues;
            set
            {
                standardValues = value;
                combo.Items.Clear();
                if (value != null) foreach (object v in value) combo.Items.Add(v);
            }
        }
        internal override Control EditControl => combo;
    }
}
