/*
 * Shows a multi-arrow slider and reports its arrow events in a text box. On load it places arrows
 * at the slider's maximum and minimum. Each handler then replaces the text box contents with a
 * label and the event's sender, so only the latest event stays visible.
 */
using MyCustomTools;
using System;
using System.Windows;
using System.Windows.Controls;

namespace TestMultiSlider
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void TheWindow_Loaded(object sender, RoutedEventArgs e)
        {
            textBox.Text = "yes";

            multiSlider.CreateArrow(multiSlider.Maximum, true);
            multiSlider.CreateArrow(multiSlider.Minimum, true);
        }

        /// <summary>
        /// Counts ArrowScrolled events since the window was created; nothing resets it.
        /// </summary>
        int count = 0;

        private void multiSlider_ArrowCreated(object sender, EventArgs e)
        {
            // If the sender is not ArrowData, arrow is null and only the label is shown.
            var arrow = sender as ArrowData;
            textBox.Text = "Created: " + arrow;
        }

        private void multiSlider_ArrowDeleted(object sender, EventArgs e)
        {
            // Here the sender carries the deleted arrow's index rather than an ArrowData, so it is
            // unboxed as an int.
            var deletedArrowIndex = (int)sender;
            textBox.Text = "Deleted: " + deletedArrowIndex;
        }

        private void multiSlider_ArrowLeftClicked(object sender, EventArgs e)
        {
            var arrow = sender as ArrowData;
            textBox.Text = "Left clicked: " + arrow;
        }

        private void multiSlider_ArrowRightClicked(object sender, EventArgs e)
        {
            var arrow = sender as ArrowData;
            textBox.Text = "Right clicked: " + arrow;
        }

        private void multiSlider_ArrowScrolled(object sender, EventArgs e)
        {
            var arrow = sender as ArrowData;
            count++;

            textBox.Text = arrow + ", " + count;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
