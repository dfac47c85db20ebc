/*
 * Adds a Refresh extension method that makes a WPF element repaint while its method is still
 * running.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace FolderAnalyzer
{

		// https://msdn.microsoft.com/en-us/library/bb397679.aspx
		public static class ExtensionMethods
		{
				// Statt Platzhalter für Lambda
				private static Action EmptyDelegate = delegate() { };

				public static void Refresh(this UIElement uiElement)
				{
						// The synchronous Invoke of an empty delegate returns only after queued
						// work at Render priority or higher has run.
						uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
				}
		}
}
