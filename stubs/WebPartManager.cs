// Stand-in for ASP.NET's System.Web.UI.WebControls.WebParts.WebPartManager, which Mono lacks. As SharePoint does, it
// keeps the [Personalizable] values that a part changed and marked dirty (in App_Data/Personalization.txt) and sets
// them on the part again before its OnLoad on later requests.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.UI;

namespace System.Web.UI.WebControls.WebParts
{
    public class WebPartManager : Control
    {
        private readonly Dictionary<Control, Dictionary<PropertyInfo, object>> loaded = new Dictionary<Control, Dictionary<PropertyInfo, object>>();
        private readonly List<Control> dirty = new List<Control>();

        public static WebPartManager GetCurrentWebPartManager(Page page)
        {
            return page.Items[typeof(WebPartManager)] as WebPartManager;
        }

        private static string StoreFile
        {
            get { return Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data/Personalization.txt"); }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // A second manager on a page replaces the first in Items here, while ASP.NET's
            // WebPartManager throws an InvalidOperationException when a page has more than one.
            Page.Items[typeof(WebPartManager)] = this;
            Page.InitComplete += delegate { Restore(Page, Stored()); };
            Page.PreRenderComplete += delegate { Save(); };
        }

        internal void SetDirty(Control part)
        {
            if (!dirty.Contains(part)) dirty.Add(part);
        }

        private static IEnumerable<PropertyInfo> Personalizable(Control part)
        {
            foreach (PropertyInfo p in part.GetType().GetProperties())
                if (p.IsDefined(typeof(PersonalizableAttribute), true)) yield return p;
        }

        // each line of the store: part ID, property name, value (invariant)
        private static List<string[]> Stored()
        {
            List<string[]> lines = new List<string[]>();
            if (File.Exists(StoreFile))
                foreach (string line in File.ReadAllLines(StoreFile))
                    lines.Add(line.Split(new char[] { '\t' }, 3));
            return lines;
        }

        private void Restore(Control parent, List<string[]> stored)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Microsoft.SharePoint.WebPartPages.WebPart)
                {
                    Dictionary<PropertyInfo, object> values = new Dictionary<PropertyInfo, object>();
                    foreach (string[] line in stored)
                    {
                        PropertyInfo p = c.GetType().GetProperty(line[1]);
                        if (line[0] == c.ID && p != null)
                            p.SetValue(c, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(line[2]), null);
                    }
                    foreach (PropertyInfo p in Personalizable(c)) values[p] = p.GetValue(c, null);
                    loaded[c] = values;
                }
                Restore(c, stored);
            }
        }

        private void Save()
        {
            if (dirty.Count == 0) return;
            List<string[]> lines = Stored();
            foreach (Control part in dirty)
                foreach (PropertyInfo p in Personalizable(part))
                {
                    object value = p.GetValue(part, null);
                    if (Equals(value, loaded[part][p])) continue;
                    lines.RemoveAll(l => l[0] == part.ID && l[1] == p.Name);
                    lines.Add(new string[] { part.ID, p.Name, TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(value) });
                }
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            File.WriteAllLines(StoreFile, lines.ConvertAll(l => String.Join("\t", l)).ToArray());
        }
    }
}
