/*
 * Shows a modal, message-box-style window whose buttons are built from arbitrary content values,
 * and returns the content of the button that was clicked. Show<TButtonContent> fills in the
 * content, icon and title, then adds one Button per value, marking the matching default and cancel
 * buttons. The dialog's Tag carries the result: it is seeded with cancelResult, and the shared
 * click handler overwrites it with the clicked button's content and closes the window. After
 * ShowDialog returns, Show casts Tag back to the content type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Utility.Dialog
{
	public class DialogWindow : Window
	{
		/// <summary>
		/// Filled by Show; the Tag of each button in it refers back to this dialog.
		/// </summary>
		[Description("Buttons")]
		[Category("Buttons Category")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ObservableCollection<Button> Buttons
		{
			get
			{
				return (ObservableCollection<Button>)GetValue(ButtonsProperty);
			}
			set
			{
				SetValue(ButtonsProperty, value);
			}
		}

		public static readonly DependencyProperty ButtonsProperty =
			DependencyProperty.Register("Buttons", typeof(ObservableCollection<Button>), typeof(DialogWindow), new FrameworkPropertyMetadata(new ObservableCollection<Button>()));

		#region DialogIcon

		[Description("DialogIcon")]
		[Category("DialogIcon Category")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public MessageBoxImage DialogIcon
		{
			get
			{
				return (MessageBoxImage)GetValue(DialogIconProperty);
			}
			set
			{
				SetValue(DialogIconProperty, value);
			}
		}

		public static readonly DependencyProperty DialogIconProperty =
			DependencyProperty.Register("DialogIcon", typeof(MessageBoxImage), typeof(DialogWindow), new FrameworkPropertyMetadata(MessageBoxImage.Asterisk));
		#endregion

		/// <summary>
		/// Makes the window take its default style keyed by DialogWindow rather than by Window.
		/// </summary>
		static DialogWindow()
		{
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogWindow), new FrameworkPropertyMetadata(typeof(DialogWindow)));
		}

		public DialogWindow()
		{
			// Gives each instance its own collection, so buttons added by Show belong to this
			// dialog only.
			Buttons = new ObservableCollection<Button>();
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			Loaded += DialogWindow_Loaded;
		}
		private void DialogWindow_Loaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Owner must be set before showing, so that CenterOwner places the dialog over that
		/// window.
		/// </summary>
		public bool? ShowDialog(Window owner)
		{
			Owner = owner;
			return base.ShowDialog();
		}

		public static object Show(Window owner, object messageBoxText, string title, IEnumerable<object> buttons, MessageBoxImage icon, object defaultResult, object cancelResult)
		{
			return Show<object>(owner, messageBoxText, title, buttons, icon, defaultResult, cancelResult);
		}
		public static TButtonContent Show<TButtonContent>(Window owner, object messageBoxText, string title, IEnumerable<TButtonContent> buttons, MessageBoxImage icon, TButtonContent defaultResult, TButtonContent cancelResult)
		{
			DialogWindow dialog = new DialogWindow();
			dialog.Owner = owner;

			// A string is wrapped at 300 units of width; any other object, such as a UIElement,
			// becomes the content as is.
			if(messageBoxText is string)
			{
				TextBlock tb = new TextBlock();
				tb.Text = (string)messageBoxText;
				tb.TextWrapping = TextWrapping.Wrap;
				tb.MaxWidth = 300;

				dialog.Content = tb;
			}
			else
			{
				dialog.Content = messageBoxText;
			}
			dialog.DialogIcon = icon;
			dialog.Title = title;

			foreach(TButtonContent buttonContent in buttons)
			{
				Button button = new Button();
				button.Content = buttonContent;
				// A value equal to both defaultResult and cancelResult gets both flags.
				if(buttonContent.Equals(defaultResult)) { button.IsDefault = true; }
				if(buttonContent.Equals(cancelResult)) { button.IsCancel = true; }
				button.Tag = dialog;
				button.Click += button_Click;
				dialog.Buttons.Add(button);
			}
			// Seeds the result, so closing the window without clicking a button returns
			// cancelResult.
			dialog.Tag = cancelResult;
			dialog.ShowDialog();

			// Tag holds either cancelResult or a button's content, so the value cast here is one
			// of those.
			return (TButtonContent)dialog.Tag;
		}

		private static void button_Click(object sender, RoutedEventArgs e)
		{
			Button button = (Button)sender;
			DialogWindow dialog = (DialogWindow)button.Tag;
			dialog.Tag = button.Content;
			dialog.Close();
		}

	}
}
