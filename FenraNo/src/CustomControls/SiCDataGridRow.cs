using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using NLog;

namespace FenraNo.CustomControls
{
    /// <summary>
    /// Erweitert den Style der DataGridRow um Animationen.
    /// </summary>
    [TemplatePart(Name = TemplatePartNameFadingRectangle, Type = typeof(System.Windows.Shapes.Rectangle))]
    public class SiCDataGridRow : DataGridRow
    {
        #region Fields

        /// <summary>
        /// Die Porperty für die Animation.
        /// </summary>
        public static readonly DependencyProperty SetFadingSwitchProperty = DependencyProperty.Register("SetFadingSwitch", typeof (bool), typeof (SiCDataGridRow), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SetFadingSwitchPropertyChanged));

        /// <summary>
        /// Die Property für das Mouse Double Click Command.
        /// </summary>
        public static readonly DependencyProperty MouseDoubleClickCommandProperty = DependencyProperty.Register("MouseDoubleClickCommand", typeof (ICommand), typeof (SiCDataGridRow), new PropertyMetadata(null));

        /// <summary>
        /// Die Property für den IsHighlighted-Status.
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register("IsHighlighted", typeof (bool), typeof (SiCDataGridRow), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Der Name des Templatepart für das Fading-Rectangle.
        /// </summary>
        private const string TemplatePartNameFadingRectangle = "PART_FadingRectangle";

        /// <summary>
        /// Gibt die Millisekundenanzahl für den Fading-Intervall an.
        /// </summary>
        private const double FadingAnimationDuration = 750;

        /// <summary>
        /// Das TemplatePart.
        /// </summary>
        private System.Windows.Shapes.Rectangle _fadingRectangle;

        /// <summary>
        /// Gibt an, ob das Fading beim Laden gestartet werden soll.
        /// </summary>
        private bool _startFadingOnLoaded;

        #endregion

        public SiCDataGridRow()
        {
            // The Loaded handler starts a fade that was requested before the row was loaded.
            Loaded += SiCDataGridRow_Loaded;
        }

        static SiCDataGridRow()
        {
            // Makes the row look up the style keyed by its own type instead of the DataGridRow
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SiCDataGridRow), new FrameworkPropertyMetadata(typeof(SiCDataGridRow)));
        }

        #region Properties

        /// <summary>
        /// Gibt zurück, ob der Fadingprozess gestartet wurde.
        /// </summary>
        [Description("Gibt zurück oder setzt einen Wert, der wie ein Tastschalter zu bedienen ist. Ein Setzen der Property auf <c>True</c> bewirkt das animierte Fading der Selektions-Border.")]
        [Browsable(true)]
        [Category("Evvovik")]
        public bool SetFadingSwitch
        {
            get { return (bool)GetValue(SetFadingSwitchProperty); }
            set { SetValue(SetFadingSwitchProperty, value); }
        }

        /// <summary>
        /// Command that runs when the row is double-clicked.
        /// </summary>
        [Category("Evvovik")]
        [Browsable(true)]
        [Description("Gibt zurück oder setzt ein Command welches für die Row ausgeführt wird, sobald man doppelt darauf klickt.")]
        public ICommand MouseDoubleClickCommand
        {
            get { return (ICommand)GetValue(MouseDoubleClickCommandProperty); }
            set { SetValue(MouseDoubleClickCommandProperty, value); }
        }

        /// <summary>
        /// Gibt den IsHighlighted-Status zurück oder wird zugewiesen.
        /// </summary>
        [Description("Property mit dem die Zelle per Binding gehighlighted werden kann indem der Mouseover aktiviert wird.")]
        [Category("Evvovik")]
        [Browsable(true)]
        public bool IsHighlighted
        {
            // A plain value for the template and bindings; this class never reads it.
            get { return (bool)GetValue(IsHighlightedProperty); }
            set { SetValue(IsHighlightedProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starten der Animation
        /// </summary>
        private void Fading()
        {
            // Without the template part nothing is animated and the request is dropped without
            // notice.
            if (_fadingRectangle != null)
            {
                _fadingRectangle.Visibility = Visibility.Visible;

                Storyboard storyboard = new Storyboard();
                // FillBehavior.Stop drops the animated value when the storyboard ends, so the
                // rectangle's opacity goes back to its base value and the next fade starts from
                // there.
                storyboard.FillBehavior = FillBehavior.Stop;
                storyboard.Completed += FadeInAnimationStoryboard_Completed;

                // Animates from the rectangle's current opacity down to 0 over 750 ms; for a base
                // opacity of 0.6 that is a drop of 0.6 over 750 ms.
                DoubleAnimation animation = new DoubleAnimation(_fadingRectangle.Opacity, 0, new Duration(TimeSpan.FromMilliseconds(FadingAnimationDuration)));
                Storyboard.SetTarget(animation, _fadingRectangle);
                Storyboard.SetTargetProperty(animation, new PropertyPath(OpacityProperty));
                storyboard.Children.Add(animation);

                storyboard.Begin();
            }
        }

        /// <summary>
        /// MouseDoubleClickCommand ausführen.
        /// </summary>
        private void RaiseMouseDoubleClickCommand()
        {
            // The command always gets a null parameter; it runs only if it is set and
            // CanExecute(null) is true.
            if (MouseDoubleClickCommand != null && MouseDoubleClickCommand.CanExecute(null))
            {
                MouseDoubleClickCommand.Execute(null);
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// TemplatePart suchen.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Stays null when the template has no Rectangle named PART_FadingRectangle; Fading
            // then does nothing.
            _fadingRectangle = GetTemplateChild(TemplatePartNameFadingRectangle) as System.Windows.Shapes.Rectangle;
        }

        /// <summary>
        /// Methode welche ausgeführt wird sobald ein Doppelklick auf die Row gemacht wird.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDoubleClick(e);
            // Runs in the preview (tunnelling) phase, so the command fires before child elements
            // handle the double click; the event is not marked as handled.
            RaiseMouseDoubleClickCommand();
        }

        #endregion

        #region EventsHandler

        /// <summary>
        /// Wird ausgeführt sobald die Animation abgelaufen ist.
        /// </summary>
        private void FadeInAnimationStoryboard_Completed(object sender, EventArgs e)
        {
            if (_fadingRectangle != null)
            {
                // Hidden, not Collapsed, keeps the rectangle in the layout while it shows nothing
                // after the fade.
                _fadingRectangle.Visibility = Visibility.Hidden;
            }

            var storyboard = sender as Storyboard;
            if (storyboard != null)
            {
                // Each fade creates a new storyboard, so the handler is detached once it has run.
                storyboard.Completed -= FadeInAnimationStoryboard_Completed;
            }
        }

        /// <summary>
        /// Handler für das Loaded - Event
        /// </summary>
        private void SiCDataGridRow_Loaded(object sender, RoutedEventArgs e)
        {
            if (_startFadingOnLoaded)
            {
                // Queued at Background priority so the fade starts only after the row has finished
                // loading and the template part is in place; the flag is cleared so a later Loaded
                // does not fade again.
                Dispatcher.BeginInvoke(new Action(Fading), System.Windows.Threading.DispatcherPriority.Background);
                _startFadingOnLoaded = false;
            }
        }

        /// <summary>
        /// Handler für eine Änderung der 'SetFadingSwitch'- Property. Bei True wird die Fade-Animation gestartet, ansonsten zurückgesetzt. 
        /// </summary>
        private static void SetFadingSwitchPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var row = sender as SiCDataGridRow;
            // Only a change to true does anything; the reset back to false starts no fade.
            if (row != null && args.NewValue != null)
            {
                bool newValue = (bool)args.NewValue;
                if (newValue)
                {
                    if (row.IsLoaded)
                    {
                        row.Fading();
                    }
                    else
                    {
                        // A row that is not loaded yet may have no template part, so the fade is
                        // postponed until the Loaded handler runs.
                        row._startFadingOnLoaded = true;
                    }

                    // Resets the switch right after it was raised, so it behaves like a push
                    // button: every later set to true is again a change and starts a new fade.
                    // SetCurrentValue keeps a binding in place, and the two-way binding carries
                    // the false back to the source.
                    row.Dispatcher.BeginInvoke(new Action(() => row.SetCurrentValue(SetFadingSwitchProperty, false)), System.Windows.Threading.DispatcherPriority.Send);
                }
            }
        }
        #endregion
    }
}
