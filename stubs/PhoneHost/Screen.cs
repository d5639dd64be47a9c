// Stand-in for the phone's screen and touch: Xamarin.Forms' Android renderers (with the Android
// head's floating action button and share sheet) as text. The page is printed with a number on
// each element that can be used; typed commands act on them as a finger would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Controls;
using Xamarin.Forms;

namespace PhoneHost
{
    public static class Screen
    {
        public const string Help = "commands: tap N | hold N (long press) | type N TEXT | pick N ITEM | back | menu | refresh | scroll | quit; a dialog is answered by typing a button's text";

        /// <summary>Something numbered on the screen, and what a finger or the keyboard does to it.</summary>
        sealed class Target { public Action Tap, Hold; public Action<string> Type, Pick; }

        static readonly List<Target> _targets = new List<Target>();
        static readonly List<string> _lines = new List<string>();
        static readonly object _out = new object();
        static readonly Dictionary<char, string> _icons = typeof(FontAwesomeIcons).GetFields(BindingFlags.Public | BindingFlags.Static)
            .Where(f => f.GetValue(null) is string s && s.Length == 1).GroupBy(f => ((string)f.GetValue(null))[0])
            .ToDictionary(g => g.Key, g => g.First().Name);

        /// <summary>Shows the screen, reads a command, and again; each waits for the main thread to be quiet for quietMs.</summary>
        public static int Run(TextReader input, TextWriter output, bool echo, int quietMs = 400)
        {
            Platform.Notice += (kind, text) => { lock (_out) output.WriteLine(Notice(kind, text)); };
            while (true)
            {
                if (!Platform.WaitIdle(quietMs) && Platform.MainThreadBusyMs > 5000)
                {
                    output.WriteLine("[the app isn't responding: its main thread has been busy for " + Platform.MainThreadBusyMs / 1000 + " s; closing it]");
                    return 2;
                }
                var screen = Platform.Invoke(Render);
                lock (_out) output.Write(screen);
                var line = input.ReadLine();
                if (line == null) return 0;
                line = line.Trim();
                if (line.Length == 0) continue;
                if (echo) lock (_out) output.WriteLine("> " + line);
                if (line == "quit") return 0;
                string reply;
                if (Platform.Pending.Length > 0)
                    reply = Platform.AnswerPending(line) ? null : "answer with one of: " + string.Join(" / ", Platform.Pending[0].Buttons);
                else
                {
                    try { reply = Platform.Invoke(() => Execute(line)); }
                    catch (Exception x) { reply = "error: " + x.Message; }
                }
                if (reply != null) lock (_out) output.WriteLine(reply);
            }
        }

        static string Notice(string kind, string text) =>
            kind == "share" ? "[share sheet \"Compartilhar\": a screenshot of the screen and this text]\n" + text + "\n[/share sheet]"
            : kind == "crash" ? "[unhandled exception on the main thread]\n" + text : "[" + kind + ": " + text + "]";

        /// <summary>Runs a command on the main thread; returns a message when there is something to say.</summary>
        static string Execute(string line)
        {
            var parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            var cmd = parts[0].ToLowerInvariant();
            Target t = null;
            if (parts.Length > 1 && int.TryParse(parts[1], out var n) && n >= 1 && n <= _targets.Count) t = _targets[n - 1];
            var arg = parts.Length > 2 ? parts[2] : "";
            switch (cmd)
            {
                case "tap" when t != null: if (t.Tap == null) return "nothing happens: type or pick"; t.Tap(); return null;
                case "type" when t != null: if (t.Type == null) return "can't type there"; t.Type(arg); return null;
                case "pick" when t != null: if (t.Pick == null) return "nothing to pick there"; t.Pick(arg); return null;
                case "hold" when t != null: if (t.Hold == null) return "nothing happens: no context actions"; t.Hold(); return null;
                case "back": return Back();
                case "menu":
                    var md = Chain(Platform.RootPage).OfType<MasterDetailPage>().LastOrDefault();
                    if (md == null) return "no menu on this page";
                    md.IsPresented = true; return null;
                case "refresh": return Refresh(Chain(Platform.RootPage).Last());
                case "scroll": return Scroll(Chain(Platform.RootPage).Last());
                case "tap": case "hold": case "type": case "pick": return "no element " + (parts.Length > 1 ? parts[1] : "N") + " on this screen";
                default: return Help;
            }
        }

        /// <summary>The Android back button: the top modal page, else the main page, handles it first.</summary>
        static string Back()
        {
            var main = Application.Current.MainPage;
            var modal = main?.Navigation.ModalStack.LastOrDefault();
            if (modal != null) { if (!modal.SendBackButtonPressed()) main.Navigation.PopModalAsync(); return null; }
            var md = Chain(main).OfType<MasterDetailPage>().LastOrDefault(m => m.IsPresented);
            if (md != null) { md.IsPresented = false; return null; }     // the drawer closes first
            return main?.SendBackButtonPressed() == true ? null : "(back on the first page: the app would close)";
        }

        /// <summary>Pull to refresh on the first list that allows it: IsRefreshing, then its Refreshing event and RefreshCommand.</summary>
        static string Refresh(Element e)
        {
            if (e is ListView lv && lv.IsVisible && lv.IsEnabled && lv.IsPullToRefreshEnabled && lv.RefreshAllowed) { lv.BeginRefresh(); return null; }
            foreach (var c in ((IElementController)e).LogicalChildren) if (Refresh(c) == null) return null;
            return "nothing to refresh here";
        }

        /// <summary>Scrolling the first list to its end: its rows come into view, so it raises ItemAppearing for them as the Android adapter does.</summary>
        static string Scroll(Element e)
        {
            if (e is ListView lv && lv.IsVisible)
            {
                var items = (ITemplatedItemsList<Cell>)lv.TemplatedItems;
                var rows = lv.IsGroupingEnabled ? Enumerable.Range(0, items.Count).Select(items.GetGroup).SelectMany(g => Enumerable.Range(0, g.Count).Select(i => g[i]))
                    : Enumerable.Range(0, items.Count).Select(i => items[i]);
                // Every row raises ItemAppearing at once here; on Android it is raised only for
                // the rows the adapter binds as they come near the view.
                foreach (var c in rows.ToList()) lv.SendCellAppearing(c);
                return null;
            }
            foreach (var c in ((IElementController)e).LogicalChildren) if (Scroll(c) == null) return null;
            return "nothing to scroll here";
        }

        /// <summary>A long press on a row: its context actions (the contextual action bar), answered by an action's text or "back".</summary>
        static void Hold(Cell c)
        {
            var actions = c.ContextActions.Where(i => i.IsEnabled).ToList();
            Platform.Open("context actions", null, null, actions.Select(i => i.Text).Concat(new[] { "back" }),
                s => { var i = actions.FirstOrDefault(a => a.Text == s); if (i != null) ((IMenuItemController)i).Activate(); });
        }

        /// <summary>The pages from the top-level one down to the one shown.</summary>
        static List<Page> Chain(Page p)
        {
            var chain = new List<Page>();
            while (p != null)
            {
                chain.Add(p);
                p = p is MasterDetailPage md ? (md.IsPresented ? md.Master : md.Detail)
                  : p is NavigationPage np ? np.CurrentPage
                  : p is TabbedPage tp ? tp.CurrentPage
                  : p is CarouselPage cp ? cp.CurrentPage : (Page)null;
            }
            return chain;
        }

        static int Add(Target t) { _targets.Add(t); return _targets.Count; }
        static void Line(string indent, string text) { if (!string.IsNullOrWhiteSpace(text)) _lines.Add(indent + text); }

        /// <summary>The screen as text (run on the main thread): numbers are handed out afresh each time.</summary>
        static string Render()
        {
            _targets.Clear();
            _lines.Clear();
            var root = Platform.RootPage;
            if (root == null) return "(no page)\n";
            var chain = Chain(root);
            var page = chain.Last();
            _lines.Add("");
            _lines.Add("==== " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title + "  (" + page.GetType().Name + ")") + " ====");
            var bar = string.Join("  ", chain.SelectMany(p => p.ToolbarItems)
                .Select(i => "[" + Add(new Target { Tap = () => { if (i.IsEnabled) ((IMenuItemController)i).Activate(); } }) + "] " + Name(i)));
            Line("", bar.Length > 0 ? "toolbar: " + bar : null);
            foreach (var tabs in chain.OfType<MultiPage<Page>>().Cast<Page>().Concat(chain.OfType<CarouselPage>()))
                Line("", "tabs: " + string.Join("  ", ((IElementController)tabs).LogicalChildren.OfType<Page>().Select(tp =>
                    "[" + Add(new Target { Tap = () => SetCurrent(tabs, tp) }) + "] " + tp.Title + (IsCurrent(tabs, tp) ? " *" : ""))));
            if (page is ActionPage ap && ap.ActionItems?.Count > 0)
                Line("", "floating button: " + string.Join("  ", ap.ActionItems.Select(i => "[" + Add(new Target
                { Tap = () => { if (i.Command?.CanExecute(null) ?? false) i.Command.Execute(null); } }) + "] " + Name(i))));
            _lines.Add("----");
            if (page is ContentPage cp) Visit(cp.Content, "");
            else if (page is TemplatedPage tpg) foreach (var c in ((IElementController)tpg).LogicalChildren) Visit(c, "");
            var prompt = Platform.Pending.FirstOrDefault();
            if (prompt != null)
            {
                _lines.Add("+--- " + prompt.Kind + (string.IsNullOrEmpty(prompt.Title) ? "" : ": " + prompt.Title));
                if (!string.IsNullOrEmpty(prompt.Message)) _lines.AddRange(prompt.Message.Split('\n').Select(l => "| " + l.TrimEnd('\r')));
                _lines.Add("| answer: " + string.Join(" / ", prompt.Buttons));
                _lines.Add("+---");
            }
            return string.Join("\n", _lines) + "\n";
        }

        static string Name(MenuItem i) => string.IsNullOrEmpty(i.Text) ? "<" + (i.IconImageSource as FileImageSource)?.File + ">" : i.Text;

        static bool IsCurrent(Page tabs, Page p) => tabs is TabbedPage t ? t.CurrentPage == p : ((CarouselPage)tabs).CurrentPage == p;
        static void SetCurrent(Page tabs, Page p) { if (tabs is TabbedPage t) t.CurrentPage = p; else ((CarouselPage)tabs).CurrentPage = (ContentPage)p; }

        /// <summary>Icon-font glyphs (private use area) as names: FontAwesome's by FontAwesomeIcons, others as &lt;icon&gt;.</summary>
        static string Text(string s, string font = null)
        {
            if (string.IsNullOrEmpty(s)) return s;
            var fa = font?.IndexOf("awesome", StringComparison.OrdinalIgnoreCase) >= 0;
            var b = new StringBuilder();
            foreach (var c in s)
                b.Append(c < '\uE000' || c > '\uF8FF' ? c.ToString() : fa && _icons.TryGetValue(c, out var name) ? "<" + name + ">" : "<icon>");
            return b.ToString();
        }

        static string LabelText(Label l) => Text(l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text, l.FontFamily);

        static void Set(Element e, BindableProperty p, object v) => ((IElementController)e).SetValueFromRenderer(p, v);

        /// <summary>A finger in a field: the renderer gives it focus (Focused), again on each tap.</summary>
        static void Focus(VisualElement v)
        {
            ((IElementController)v).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            ((IElementController)v).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
        }

        /// <summary>Prints one element and its children, numbering what can be used.</summary>
        static void Visit(Element e, string ind)
        {
            if (e == null || e is VisualElement ve && !ve.IsVisible) return;
            var taps = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            int first = _lines.Count, tapped = 0;
            if (taps?.Count > 0)
                tapped = Add(new Target { Tap = () => { foreach (var g in taps) g.SendTapped((View)e); } });
            var outer = ind;
            if (tapped > 0) ind += "  ";
            var off = e is VisualElement v && !v.IsEnabled ? " (disabled)" : "";
            switch (e)
            {
                case Label l: Line(ind, LabelText(l)); break;
                case Entry en:
                    // Typing sets the whole text in one change, so TextChanged is raised once; on
                    // Android it is raised on each keystroke.
                    Line(ind, "[" + Add(new Target { Type = s => Set(en, Entry.TextProperty, s), Tap = () => Focus(en) }) + "] [" + en.Placeholder + ": "
                        + (en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text) + "]" + off);
                    break;
                case Button b:
                    Line(ind, "[" + Add(new Target { Tap = () => { if (b.IsEnabled) b.SendClicked(); } }) + "] (" + Text(b.Text, b.FontFamily) + ")" + off);
                    break;
                case Switch sw:
                    Line(ind, "[" + Add(new Target { Tap = () => Set(sw, Switch.IsToggledProperty, !sw.IsToggled) }) + "] switch " + (sw.IsToggled ? "[on]" : "[off]") + off);
                    break;
                case Picker p:
                    Line(ind, "[" + Add(new Target { Pick = s => Pick(p, s) }) + "] picker" + (string.IsNullOrEmpty(p.Title) ? "" : " " + p.Title) + ": "
                        + (p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "(none)") + off
                        + "  {" + string.Join(" | ", p.Items) + "}");
                    break;
                case DatePicker d:
                    Action<string> date = s => Set(d, DatePicker.DateProperty, DateTime.Parse(s, CultureInfo.GetCultureInfo("pt-BR")));
                    Line(ind, "[" + Add(new Target { Type = date, Pick = date }) + "] date " + d.Date.ToString(string.IsNullOrEmpty(d.Format) ? "d" : d.Format) + off);
                    break;
                case ActivityIndicator ai: if (ai.IsRunning) Line(ind, "(working...)"); break;
                case ListView lv: List(lv, ind); break;
                case OxyPlot.Xamarin.Forms.PlotView pv:     // the chart's renderer: its title and its slices
                    Line(ind, "chart " + pv.Model?.Title + ": " + string.Join(" | ", (pv.Model?.Series.OfType<OxyPlot.Series.PieSeries>().SelectMany(ps => ps.Slices)
                        ?? Enumerable.Empty<OxyPlot.Series.PieSlice>()).Select(sl => sl.Label + " " + sl.Value.ToString("N2"))));
                    break;
                // Only images with a tap gesture are printed here; the others, which a phone would
                // draw, are left out.
                case Image im when tapped > 0: Line(ind, "image " + ((im.Source as FileImageSource)?.File ?? "")); break;
                case Grid g:
                    foreach (var c in g.Children.Select((c, i) => (c, i)).OrderBy(x => Grid.GetRow(x.c)).ThenBy(x => Grid.GetColumn(x.c)).ThenBy(x => x.i))
                        Visit(c.c, ind);
                    break;
                default:
                    foreach (var c in ((IElementController)e).LogicalChildren) Visit(c, ind);
                    break;
            }
            if (tapped > 0) Mark(first, tapped, outer, "(tap)", "(tap)");
        }

        /// <summary>Puts number n before the lines from first on: joined on one line, or above them when they hold numbers of their own.</summary>
        static void Mark(int first, int n, string ind, string flat, string nested)
        {
            var mine = _lines.GetRange(first, _lines.Count - first);
            if (mine.Any(l => l.TrimStart().StartsWith("["))) { _lines.Insert(first, ind + "[" + n + "] " + nested); return; }
            _lines.RemoveRange(first, mine.Count);
            _lines.Add((ind + "[" + n + "] " + flat + " " + string.Join(" | ", mine.Select(l => l.Trim()))).TrimEnd().Replace("]  ", "] "));
        }

        static void Pick(Picker p, string item)
        {
            var items = p.Items.ToList();     // the exact text, else the first that contains it
            var i = items.FindIndex(s => string.Equals(s, item.Trim(), StringComparison.OrdinalIgnoreCase));
            if (i < 0) i = items.FindIndex(s => s.IndexOf(item.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
            if (i < 0) throw new ArgumentException("no item \"" + item + "\"");
            Set(p, Picker.SelectedIndexProperty, i);
        }

        /// <summary>A ListView's rows, built from its templates as the Android adapter does; a tap raises ItemTapped / ItemSelected.</summary>
        static void List(ListView lv, string ind)
        {
            var lc = (IListViewController)lv;
            Visit(lc.HeaderElement, ind);
            var items = (ITemplatedItemsList<Cell>)lv.TemplatedItems;
            if (lv.IsRefreshing) Line(ind, "(refreshing...)");
            for (int g = 0; g < items.Count; g++)
            {
                if (lv.IsGroupingEnabled)
                {
                    var group = items.GetGroup(g);
                    Cell(group.HeaderContent, ind + "  ", null);
                    for (int i = 0; i < group.Count; i++)
                    {
                        int gi = g, ii = i; var c = group[i];
                        Cell(c, ind + "    ", () => lv.NotifyRowTapped(gi, ii, c));
                    }
                }
                else
                {
                    int gi = g; var c = items[g];
                    Cell(c, ind + "  ", () => lv.NotifyRowTapped(gi, c));
                }
            }
            Visit(lc.FooterElement, ind);
        }

        static void Cell(Cell c, string ind, Action tap)
        {
            if (c == null) return;
            int first = _lines.Count;
            int n = tap != null && c.IsEnabled ? Add(new Target { Tap = tap, Hold = c.HasContextActions ? () => Hold(c) : (Action)null }) : 0;
            var inner = n > 0 ? ind + "  " : ind;
            switch (c)
            {
                case TextCell t: Line(inner, string.Join(" | ", new[] { Text(t.Text), Text(t.Detail) }.Where(s => !string.IsNullOrEmpty(s)))); break;
                case ViewCell v: Visit(v.View, inner); break;
            }
            if (n > 0) Mark(first, n, ind, c.HasContextActions ? "(hold)" : "", "(row)");
        }
    }
}
