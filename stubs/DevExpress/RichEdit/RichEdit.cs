// Stand-in for DevExpress RichEdit v14.2 (DevExpress.Xpf.RichEdit, DevExpress.XtraRichEdit):
// a document of plain text. Templates are read as text, placeholders are found and replaced,
// text is inserted; nothing is laid out, printed or written as a real Word file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.XtraRichEdit.API.Native;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/richedit", "DevExpress.Xpf.RichEdit")]

namespace DevExpress.XtraRichEdit
{
    /// <summary>
    /// Content is one plain string: loading, insertion, search and replace all work on offsets into
    /// it, while the section, table and character members never change it.
    /// </summary>
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, Doc, ePub }

    public enum RichEditViewType { Simple, Draft, PrintLayout }

    public class RichEditDocumentServer
    {
        private readonly Document document = new Document();

        public Document Document { get { return document; } }

        /// <summary>
        /// RtfText here gets and sets that plain text as it is, whereas DevExpress gives and parses
        /// RTF markup.
        /// </summary>
        public string RtfText { get { return document.Text; } set { document.Text = value ?? ""; } }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    [Flags]
    public enum SearchOptions { None = 0, CaseSensitive = 1, WholeWord = 2 }

    public class DocumentPosition
    {
        public DocumentPosition(int offset) { ToInt = offset; }

        public int ToInt { get; private set; }
    }

    public class DocumentRange
    {
        public DocumentRange(int start, int length) { Start = new DocumentPosition(start); Length = length; }

        public DocumentPosition Start { get; private set; }

        public int Length { get; private set; }
    }

    public class CharacterProperties
    {
        public System.Drawing.Color? BackColor { get; set; }
    }

    public class SectionPage
    {
        public bool Landscape { get; set; }

        public System.Drawing.Printing.PaperKind PaperKind { get; set; }
    }

    public class Section
    {
        private readonly SectionPage page = new SectionPage();

        public SectionPage Page { get { return page; } }
    }

    public class SectionCollection
    {
        private readonly List<Section> sections = new List<Section> { new Section() };

        public Section this[int index] { get { return sections[index]; } }

        public int Count { get { return sections.Count; } }
    }

    public class TableCell
    {
        public TableCell(DocumentRange range) { Range = range; }

        public DocumentRange Range { get; private set; }
    }

    public class TableRowCollection
    {
        internal int count;

        public int Count { get { return count; } }

        public void InsertAfter(int rowIndex) { count++; }
    }

    /// <summary>A table of the document: its cells are empty ranges at the end of the text.</summary>
    public class Table
    {
        private readonly Document document;
        private readonly TableRowCollection rows = new TableRowCollection();

        internal Table(Document document, int rowCount) { this.document = document; rows.count = rowCount; }

        public TableRowCollection Rows { get { return rows; } }

        public TableCell this[int row, int column] { get { return new TableCell(new DocumentRange(document.Text.Length, 0)); } }
    }

    public class TableCollection
    {
        internal readonly List<Table> tables = new List<Table>();

        public int Count { get { return tables.Count; } }

        public Table this[int index] { get { return tables[index]; } }
    }

    public class Document
    {
        private readonly TableCollection tables = new TableCollection();
        private readonly SectionCollection sections = new SectionCollection();

        internal string Text = "";

        public TableCollection Tables { get { return tables; } }

        public SectionCollection Sections { get { return sections; } }

        public DocumentRange Range { get { return new DocumentRange(0, Text.Length); } }

        public void BeginUpdate() { }

        public void EndUpdate() { }

        public DocumentRange InsertSingleLineText(DocumentPosition pos, string text)
        {
            int at = Math.Min(Math.Max(pos.ToInt, 0), Text.Length);
            Text = Text.Insert(at, text ?? "");
            return new DocumentRange(at, (text ?? "").Length);
        }

        /// <summary>
        /// SearchOptions.WholeWord is ignored here, so a match inside a longer word is found,
        /// unlike DevExpress.
        /// </summary>
        public DocumentRange[] FindAll(string text, SearchOptions options, DocumentRange range)
        {
            List<DocumentRange> found = new List<DocumentRange>();
            StringComparison comparison = (options & SearchOptions.CaseSensitive) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            int end = Math.Min(range.Start.ToInt + range.Length, Text.Length);
            for (int at = Text.IndexOf(text, range.Start.ToInt, comparison); at >= 0 && at + text.Length <= end; at = Text.IndexOf(text, at + text.Length, comparison))
            {
                found.Add(new DocumentRange(at, text.Length));
            }
            return found.ToArray();
        }

        public void Replace(DocumentRange range, string text)
        {
            Text = Text.Remove(range.Start.ToInt, range.Length).Insert(range.Start.ToInt, text ?? "");
        }

        /// <summary>
        /// The properties returned are bound to no range, so a BackColor set on them is dropped,
        /// whereas DevExpress applies it to the range at EndUpdateCharacters.
        /// </summary>
        public CharacterProperties BeginUpdateCharacters(DocumentRange range) { return new CharacterProperties(); }

        public void EndUpdateCharacters(CharacterProperties properties) { }

        /// <summary>
        /// Any file is read as plain text, whereas DevExpress parses it by its format.
        /// </summary>
        internal void Load(string fileName) { Text = File.Exists(fileName) ? File.ReadAllText(fileName) : ""; }
    }
}

namespace DevExpress.Xpf.RichEdit
{
    public class RichEditUICommand { }

    public class RichEditControl : Control
    {
        public static readonly DependencyProperty BarManagerProperty =
            DependencyProperty.Register("BarManager", typeof(DevExpress.Xpf.Bars.BarManager), typeof(RichEditControl));

        public static readonly DependencyProperty RibbonProperty =
            DependencyProperty.Register("Ribbon", typeof(DevExpress.Xpf.Ribbon.RibbonControl), typeof(RichEditControl));

        private readonly Document document = new Document();

        public DevExpress.Xpf.Bars.BarManager BarManager
        {
            get { return (DevExpress.Xpf.Bars.BarManager)GetValue(BarManagerProperty); }
            set { SetValue(BarManagerProperty, value); }
        }

        public DevExpress.Xpf.Ribbon.RibbonControl Ribbon
        {
            get { return (DevExpress.Xpf.Ribbon.RibbonControl)GetValue(RibbonProperty); }
            set { SetValue(RibbonProperty, value); }
        }

        public DevExpress.XtraRichEdit.RichEditViewType ActiveViewType { get; set; }

        public Document Document { get { return document; } }

        public string RtfText { get { return document.Text; } }

        public void LoadDocument(string fileName) { document.Load(fileName); }

        /// <summary>Writes the document's text; no real Word file is made.</summary>
        public void SaveDocument(string fileName, DevExpress.XtraRichEdit.DocumentFormat format) { File.WriteAllText(fileName, document.Text); }
    }
}

namespace DevExpress.Xpf.RichEdit.UI
{
    public class PaperKindBarListItem : DevExpress.Xpf.Bars.BarItem { }
}
