// Stand-in phone: the text screen in a renderer's place. It prints the page on top of the
// navigation stack, and an alert raised on it, and takes typed taps: a row's number, a picture's
// file name, an alert's button, or quit.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
	public class Screen
	{
		readonly Application app;
		readonly Dictionary<string, Action> taps = new Dictionary<string, Action>();
		AlertArguments alert;

		public Screen(Application app)
		{
			this.app = app;
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => alert = args);
		}

		/// <summary>
		/// Runs the main thread: each typed line and each piece of work handed to it, then the page
		/// where it changed.
		/// </summary>
		public void Run()
		{
			var work = ((PlatformServices)Device.PlatformServices).Work;
			string shown = null;
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()?.Trim()) != null && line != "quit")
				{
					var typed = line;
					work.Add(() =>
					{
						var refused = Tap(typed);
						if (refused != null)
							Console.Write(refused);
						else
							shown = null; // a tap prints the page even where it looks the same
					});
				}
				work.CompleteAdding();
			}) { IsBackground = true }.Start();
			Console.Write(shown = Render());
			foreach (var action in work.GetConsumingEnumerable())
			{
				action();
				var page = Render();
				if (page != shown)
					Console.Write(shown = page);
			}
		}

		/// <summary>
		/// Answers the alert with the button the line names, or taps what the line names on the page
		/// last rendered; returns a short line when it names nothing.
		/// </summary>
		public string Tap(string line)
		{
			if (alert != null)
			{
				if (line != alert.Accept && line != alert.Cancel)
					return $"Answer {alert.Accept} or {alert.Cancel}.\n";
				var answered = alert;
				alert = null;
				answered.SetResult(line == answered.Accept);
				return null;
			}
			if (!taps.TryGetValue(line, out var tap))
				return $"Nothing to tap at '{line}'.\n";
			tap();
			return null;
		}

		public string Render()
		{
			var page = app.MainPage is NavigationPage navigation ? navigation.CurrentPage : app.MainPage;
			page.IsPlatformEnabled = true;
			taps.Clear();
			var lines = new List<string>();
			Show(page, lines);
			if (alert != null)
				lines.Add($"[{alert.Title}] {alert.Message} {alert.Accept} / {alert.Cancel}");
			return $"== {page.Title} ==\n{string.Join("\n", lines)}\n";
		}

		void Show(Element element, List<string> parts)
		{
			if (element is VisualElement visual && !visual.IsVisible)
				return;
			switch (element)
			{
				case ListView list:
					var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
					for (int i = 0; i < cells.Count; i++)
					{
						var row = new List<string>();
						var cell = cells[i];
						var index = i;
						Show(cell, row);
						taps[$"{i + 1}"] = () => list.NotifyRowTapped(index, cell);
						parts.Add($"{i + 1}. {string.Join("  ", row)}");
					}
					break;
				case Label label:
					parts.Add(label.Text);
					break;
				case Image image:
					var name = image.Source is FileImageSource file ? file.File
						: $"picture of {((StreamImageSource)image.Source).Stream(CancellationToken.None).Result.Length} bytes";
					var tapped = image.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
					if (tapped != null)
					{
						taps[name] = () => tapped.SendTapped(image);
						name += " (tap)";
					}
					parts.Add(name);
					break;
				case Layout _:
				case Page _:
				case Cell _:
					foreach (var child in ((IElementController)element).LogicalChildren)
						Show(child, parts);
					break;
				default:
					parts.Add(element.GetType().Name);
					break;
			}
		}
	}
}
