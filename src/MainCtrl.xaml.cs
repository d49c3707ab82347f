/*
 * Runs the operator window that drives a separate MainDisp display window. The operator places the
 * display window, picks a group and loads its players, then presses enter. After that, zoom in,
 * turn over and zoom out are pressed in turn, once per round, until end is enabled. The fields
 * _groupNo and _turnOverStep carry state between the click handlers, and enabling or disabling
 * buttons is the only thing that keeps the clicks in order. Both windows share the same
 * PlayersViewModel as their DataContext.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;

namespace TurnOver
{
    /// <summary>
    /// MainCtrl.xaml の相互作用ロジック
    /// </summary>
    public partial class MainCtrl : Window
    {
        /// <summary>
        /// Holds namePlate1 to namePlate12 in XAML order, so index 0 is namePlate1; the list is
        /// handed to MainDisp as is.
        /// </summary>
        private List<NamePlate> _namePlates;
        private int _groupNo;
        /// <summary>
        /// Created once in the constructor and reused for every group, so it keeps its state
        /// between groups until the operator window closes.
        /// </summary>
        private MainDisp _mainDisp;
        /// <summary>
        /// Selects which set of plates the next zoom-in shows; enter resets it, and each zoom-in
        /// raises it by one.
        /// </summary>
        private int _turnOverStep = 1;

        public MainCtrl()
        {
            InitializeComponent();

            _mainDisp = new MainDisp();
            _mainDisp.Width = 1024.0;
            _mainDisp.Height = 768.0;

            _namePlates = new List<NamePlate>();
            _namePlates.Add(this.namePlate1);
            _namePlates.Add(this.namePlate2);
            _namePlates.Add(this.namePlate3);
            _namePlates.Add(this.namePlate4);
            _namePlates.Add(this.namePlate5);
            _namePlates.Add(this.namePlate6);
            _namePlates.Add(this.namePlate7);
            _namePlates.Add(this.namePlate8);
            _namePlates.Add(this.namePlate9);
            _namePlates.Add(this.namePlate10);
            _namePlates.Add(this.namePlate11);
            _namePlates.Add(this.namePlate12);
        }

        private void dispButton_Click(object sender, RoutedEventArgs e)
        {
            int left;
            // A non-integer position shows an error and changes nothing, so the start grid stays
            // visible and the user can retry.
            if (!int.TryParse(this.posText.Text, out left))
            {
                MessageBox.Show("表示位置は整数を入力してください", "エラー", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Hiding the start grid means the display window is positioned only once, from the
            // first valid value.
            this.startGrid.Visibility = Visibility.Hidden;

            _mainDisp.Show();
            _mainDisp.Left = left;
            _mainDisp.Top = 0.0;
        }

        private void groupSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is zero-based, and it is -1 when nothing is selected; the value is
            // stored even when loading then fails.
            _groupNo = this.groupCombo.SelectedIndex;

            PlayersViewModel vm = new PlayersViewModel();
            // On a failed load the handler returns before changing either DataContext or enabling
            // enter, so the previous group's data stays bound.
            if (!vm.LoadFile(_groupNo))
            {
                return;
            }

            this.DataContext = vm;
            _mainDisp.DataContext = vm;

            this.enterButton.IsEnabled = true;
        }

        private void enterButton_Click(object sender, RoutedEventArgs e)
        {
            // Group 0 uses only the first plate through Set1st; every other group passes all
            // twelve plates with its group number.
            if (_groupNo == 0)
            {
                _mainDisp.Set1st(_namePlates[0]);
            }
            else
            {
                _mainDisp.SetGroup(_groupNo, _namePlates);
            }

            // Group 1 starts at step 2, so it skips the single plate 1 and its first zoom-in shows
            // plates 2 and 3.
            if (_groupNo == 1)
            {
                _turnOverStep = 2;
            }
            else
            {
                _turnOverStep = 1;
            }

            // After enter, only zoom in is usable, which starts the zoom in, turn over, zoom out
            // cycle.
            this.groupSelectButton.IsEnabled = false;
            this.enterButton.IsEnabled = false;
            this.zoomInButton.IsEnabled = true;
            this.turnOverButton.IsEnabled = false;
            this.zoomOutButton.IsEnabled = false;
            this.endButton.IsEnabled = false;
            this.turnOverGrid.Visibility = Visibility.Visible;
        }

        private void zoomInButton_Click(object sender, RoutedEventArgs e)
        {
            // Plates per step: 1; 2 and 3; 4 to 6; 7 to 12. Group 4 instead takes 7 to 11 at step
            // 4 and adds step 5 for plate 12 alone.
            switch (_turnOverStep)
            {
                case 1:
                    _mainDisp.ZoomInPlate(1);
                    break;

                case 2:
                    _mainDisp.ZoomInPlate(2, 3);
                    break;

                case 3:
                    _mainDisp.ZoomInPlate(4, 5, 6);
                    break;

                case 4:
                    if (_groupNo != 4)
                    {
                        _mainDisp.ZoomInPlate(7, 8, 9, 10, 11, 12);
                    }
                    else
                    {
                        _mainDisp.ZoomInPlate(7, 8, 9, 10, 11);
                    }
                    break;

                case 5:
                    _mainDisp.ZoomInPlate(12);
                    break;
            }
            // The step is raised after the zoom, so zoom-out sees the value for the next round;
            // for example, after the step 4 zoom-in it reads 5.
            _turnOverStep++;
            this.zoomInButton.IsEnabled = false;
            this.turnOverButton.IsEnabled = true;
        }

        private void turnOverButton_Click(object sender, RoutedEventArgs e)
        {
            _mainDisp.TurnOver();
            this.turnOverButton.IsEnabled = false;
            this.zoomOutButton.IsEnabled = true;
        }

        private void zoomOutButton_Click(object sender, RoutedEventArgs e)
        {
            // Group 0 ends after a single round: Out1st replaces ZoomOutPlate, and group selection
            // is reopened without using the end button.
            if (_groupNo == 0)
            {
                _mainDisp.Out1st();
                this.groupSelectButton.IsEnabled = true;
                this.turnOverGrid.Visibility = Visibility.Hidden;
            }
            else
            {
                _mainDisp.ZoomOutPlate();
                this.zoomOutButton.IsEnabled = false;

                // The end test matches the step count: groups other than 4 finish once step 4 has
                // run (value 5), and group 4 finishes once step 5 has run (value 6).
                if (_groupNo != 4 && _turnOverStep == 5 ||
                    _groupNo == 4 && _turnOverStep == 6)
                {
                    this.endButton.IsEnabled = true;
                }
                else
                {
                    this.zoomInButton.IsEnabled = true;
                }
            }
        }

        private void endButton_Click(object sender, RoutedEventArgs e)
        {
            _mainDisp.GroupEnd();

            this.turnOverGrid.Visibility = Visibility.Hidden;
            this.groupSelectButton.IsEnabled = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing the operator window also closes the display window, so the display window
            // does not stay open alone.
            _mainDisp.Close();
        }
    }
}
