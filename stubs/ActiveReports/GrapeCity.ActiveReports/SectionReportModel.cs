// Stand-in for GrapeCity.ActiveReports.SectionReportModel (ActiveReports' sections and controls).
// Controls keep what the report's code sets; a section prints the text of its visible controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    public abstract class ARControl
    {
        internal Section parent;

        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Shape keeps this null, so a shape prints nothing in this stub, whereas ActiveReports
        /// draws it.
        /// </summary>
        internal virtual string printText { get { return null; } }

        public void BringToFront()
        {
            // Moving a control only reorders this list, which here changes nothing but the order
            // its text is added to the page.
            parent?.Controls.doMove(this, true);
        }

        public void SendToBack()
        {
            parent?.Controls.doMove(this, false);
        }
    }

    public class TextBox : ARControl
    {
        private object value;

        public string Text { get; set; } = "";

        /// <summary>The value shown; its text becomes Text.</summary>
        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Text = value == null || value is DBNull ? "" : value.ToString();
            }
        }

        public string Style { get; set; } = "";
        public TextAlignment Alignment { get; set; }
        /// <summary>
        /// The font and colours are stored but never affect the printed text in this stub, whereas
        /// ActiveReports renders with them.
        /// </summary>
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Transparent;

        internal override string printText { get { return Text; } }
    }

    public class Label : ARControl
    {
        public string Text { get; set; } = "";
        public TextAlignment Alignment { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Transparent;

        internal override string printText { get { return Text; } }
    }

    public class Shape : ARControl
    {
    }

    public class ControlCollection : IEnumerable
    {
        private readonly Section owner;
        private readonly List<ARControl> list = new List<ARControl>();

        internal ControlCollection(Section owner)
        {
            this.owner = owner;
        }

        public int Count { get { return list.Count; } }

        public ARControl this[int index] { get { return list[index]; } }

        /// <summary>The control of that name, or null.</summary>
        public ARControl this[string name] { get { return list.Find(c => c.Name == name); } }

        public void Add(ARControl control)
        {
            control.parent = owner;
            list.Add(control);
        }

        public void AddRange(ARControl[] controls)
        {
            foreach (ARControl c in controls) Add(c);
        }

        internal void doMove(ARControl control, bool front)
        {
            if (!list.Remove(control)) return;
            if (front) list.Add(control); else list.Insert(0, control);
        }

        public IEnumerator GetEnumerator()
        {
            return list.ToArray().GetEnumerator();
        }
    }

    public abstract class Section
    {
        protected Section()
        {
            Controls = new ControlCollection(this);
        }

        public string Name { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; } = true;
        public ControlCollection Controls { get; private set; }

        /// <summary>Raised each time the section is about to print, for the report's code to fill its controls.</summary>
        public event EventHandler Format;

        internal void doFormat()
        {
            Format?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Detail : Section { }

    public class PageHeader : Section { }

    public class PageFooter : Section { }

    public class SectionCollection : IEnumerable
    {
        private readonly List<Section> list = new List<Section>();

        public int Count { get { return list.Count; } }

        public Section this[string name] { get { return list.Find(s => s.Name == name); } }

        public void Add(Section section)
        {
            list.Add(section);
        }

        internal Section Find<T>() where T : Section
        {
            return list.Find(s => s is T);
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
