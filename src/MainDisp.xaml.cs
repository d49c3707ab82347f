/*
 * Drives a window of twelve turn-over boards. SetGroup loads name plates and plays an entry
 * storyboard, Set1st and Out1st stage the first-place board alone, and ZoomInPlate, TurnOver and
 * ZoomOutPlate enlarge chosen boards, flip them and send them home. Home positions are measured in
 * Window_Loaded, and TurnOver and ZoomOutPlate do nothing unless ZoomInPlate ran first, sharing
 * _zoom, _zoomBoards and _zoomIndex.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace TurnOver
{
    /// <summary>
    /// MainDisp.xaml の相互作用ロジック
    /// </summary>
    public partial class MainDisp : Window
    {
        private List<TurnBoard> _turnBoards;
        private List<TurnBoard> _zoomBoards;
        private List<NamePlate> _namePlates;
        private Dictionary<int, Point> _panelPos;
        /// <summary>
        /// Holds the 1-based board numbers of the current zoom, in _zoomBoards order, and is null
        /// when not zoomed.
        /// </summary>
        private int[] _zoomIndex;
        private bool _zoom;
        private int _group;

        public event EventHandler RoundEndCompleted = delegate{ };

        public MainDisp()
        {
            InitializeComponent();

            // List index i holds board number i + 1, which is how the 1-based numbers in
            // ZoomInPlate and _panelPos map to boards.
            _turnBoards = new List<TurnBoard>();
            _turnBoards.Add(turnBoard1);
            _turnBoards.Add(turnBoard2);
            _turnBoards.Add(turnBoard3);
            _turnBoards.Add(turnBoard4);
            _turnBoards.Add(turnBoard5);
            _turnBoards.Add(turnBoard6);
            _turnBoards.Add(turnBoard7);
            _turnBoards.Add(turnBoard8);
            _turnBoards.Add(turnBoard9);
            _turnBoards.Add(turnBoard10);
            _turnBoards.Add(turnBoard11);
            _turnBoards.Add(turnBoard12);

            _zoomBoards = new List<TurnBoard>();
            _panelPos = new Dictionary<int, Point>();

            _zoom = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Column offsets are known only after layout, hence Loaded. Boards sit on every other
            // column (0, 2, up to 22), shifted 40 left; column 0 has offset 0, so board 1 sits at
            // -40.
            for (int i = 0; i < _turnBoards.Count; i++)
            {
                _panelPos.Add(i + 1, new Point(
                    playersGrid.ColumnDefinitions[i * 2].Offset - 40 ,0));
                _turnBoards[i].SetValue(Canvas.LeftProperty, playersGrid.ColumnDefinitions[i * 2].Offset - 40);
            }
        }

        /// <summary>
        /// 1位のプレートを画面中央にセットする
        /// </summary>
        /// <param name="namePlate1st">NamePlateオブジェクト</param>
        public void Set1st( NamePlate namePlate1st )
        {
            // The first-place board is raised above the range 2..13 used by SetGroup. Width 0
            // keeps it collapsed until an animation opens it. Held animations from an earlier group
            // are cleared first, as in SetGroup, so the plain values set here take effect.
            _turnBoards[0].SetValue(Panel.ZIndexProperty, 12);
            _turnBoards[0].BeginAnimation(Canvas.LeftProperty, null);
            _turnBoards[0].BeginAnimation(Canvas.TopProperty, null);
            _turnBoards[0].BeginAnimation(WidthProperty, null);

            _turnBoards[0].SetTurnControl(namePlate1st.RankGrid, namePlate1st.NameGrid);
            _turnBoards[0].SetValue(Canvas.TopProperty, 0d);
            _turnBoards[0].SetValue(Canvas.LeftProperty, 512d);
            _turnBoards[0].Width = 0;
        }

        /// <summary>
        /// 1位のプレートを左にはける
        /// </summary>
        public void Out1st()
        {
            var b1stOut = (Storyboard)Resources["plate1stOut"];
            b1stOut.Begin();
        }

        /// <summary>
        /// プレートを12枚セットする
        /// </summary>
        /// <param name="namePlates">NamePlateオブジェクトのリスト</param>
        public void SetGroup(int group, List<NamePlate> namePlates)
        {
            _group = group;

            // Clearing the held Left animation lets -40, board 1's home x from Window_Loaded,
            // replace the 512 set by Set1st.
            _turnBoards[0].BeginAnimation(Canvas.LeftProperty, null);
            _turnBoards[0].SetValue(Canvas.LeftProperty, -40d);

            for (int i = 0; i < _turnBoards.Count; i++)
            {
                // Board 1 gets 13 and board 12 gets 2, so left boards overlap right ones and all
                // stay above platesHideRect at 0.
                _turnBoards[i].SetValue(Panel.ZIndexProperty, 13 - i);

                // Held Top and Width values from a zoom would otherwise override the reset width
                // of 160.
                _turnBoards[i].BeginAnimation(Canvas.TopProperty, null);
                _turnBoards[i].BeginAnimation(WidthProperty, null);
                _turnBoards[i].Width = 160;
            }
            platesHideRect.SetValue(Panel.ZIndexProperty, 0);

            // Only as many boards as plates are refilled; with fewer than twelve plates the rest
            // keep earlier content.
            for (int i = 0; i < namePlates.Count; i++)
            {
                if (group == 1 && i == 0) //1stの時 NamePlate名のみ
                {
                    _turnBoards[i].SetTurnControl(namePlates[i].NameGrid, namePlates[i].NameGrid);
                }
                else //1位以上はランク+NamePlate名
                {
                    _turnBoards[i].SetTurnControl(namePlates[i].RankGrid, namePlates[i].NameGrid);
                }
            }

            _namePlates = namePlates;

            var b_In = (Storyboard)Resources["plateIn"];
            b_In.Begin();
        }

        /// <summary>
        /// ターンオーバーボードを画面中央に拡大表示する
        /// </summary>
        /// <param name="pos">表示ボード(1,3,10)</param>
        public void ZoomInPlate(params int[] pos)
        {
            var stories = new List<Storyboard>();
            _zoomBoards.Clear();

            _zoomIndex = pos;

            //下記のボードは透明な外郭に囲まれており都合が悪いのでZIndexを下げる
            for (int i = 0; i < _turnBoards.Count; i++)
            {
                _turnBoards[i].SetValue(Panel.ZIndexProperty, 0);
            }

            // The hide rectangle rises to 1 over the other boards at 0, and the chosen boards are
            // raised to 1 further down.
            platesHideRect.SetValue(Panel.ZIndexProperty, 1);

            for (int i = 0; i < pos.Length; i++)
            {
                // Cloning gives each board its own targets. Children 0, 1 and 2 receive x, y and
                // width, an order the zoomIn resource must keep.
                var b_Zoom = ((Storyboard)Resources["zoomIn"]).Clone();

                int columns = 0;
                int column = 0;

                // More than four boards go into rows of three (indices 0 to 2 on top, 3 and up
                // below); up to four share one row with one column each.
                if (pos.Length > 4)
                {
                    columns = 3;
                    if (i <= 2)
                    {
                        column = i;
                    }
                    else
                    {
                        column = i - 3;
                    }
                }
                else
                {
                    columns = pos.Length;
                    column = i;
                }

                //1枚の時の対応
                double w = 0;
                // A single board uses a fixed width of 1200. With columns = 1 its left edge works
                // out to (1024 - 1200) / 2 + 10 = -78.
                if (pos.Length == 1)
                {
                    w = 1200;
                }
                else
                {
                    // Uses integer division, so three columns give 682. For two boards w = 1024,
                    // and the x targets are (1024 - 512 * 3) / 2 + 10 = -246 and -246 + 512 = 266,
                    // each with width 1004.
                    w = 2048 / columns;
                }


                ((DoubleAnimation)b_Zoom.Children[0]).To = 
                    (1024 - w / 2 * (columns + 1)) / 2 + (w / 2 * column) + 10;

                //プレート枚数が5の時は右に0.5進める
                if (pos.Length == 5 && i >= 3)
                {
                    ((DoubleAnimation)b_Zoom.Children[0]).To = 
                        ((DoubleAnimation)b_Zoom.Children[0]).To + w / 4;
                }

                // The top row targets y = -100 and the lower row 155, while a single row stays at
                // 0. For five boards the lower two were already shifted right by w / 4 = 170.5 to
                // centre them.
                if (pos.Length > 4)
                {
                    if (i <= 2)
                    {
                        ((DoubleAnimation)b_Zoom.Children[1]).To = -100;
                    }
                    else
                    {
                        ((DoubleAnimation)b_Zoom.Children[1]).To = 155;
                    }
                }
                else
                {
                    ((DoubleAnimation)b_Zoom.Children[1]).To = 0;
                }

                ((DoubleAnimation)b_Zoom.Children[2]).To = w - 20;
                stories.Add(b_Zoom);

                _turnBoards[pos[i] - 1].SetValue(Panel.ZIndexProperty, 1);
                _zoomBoards.Add(_turnBoards[pos[i] - 1]);
            }

            var storyHideIn = (Storyboard)Resources["platesHideIn"];
            storyHideIn.Begin();

            // The zoom stories all start after platesHideIn, each aimed at its own board by
            // Begin's target argument.
            for (var i = 0; i < pos.Length; i++)
            {
                stories[i].Begin(_zoomBoards[i]);
            }

            _zoom = true;
        }

        /// <summary>
        /// 表示中の拡大したターンオーバーボードをめくる
        /// </summary>
        public void TurnOver()
        {
            // Flipping is allowed only while zoomed; each zoomed board turns vertically over 400
            // ms.
            if (!_zoom) return;
            var ts = new TimeSpan(0, 0, 0, 0, 400);

            for (int i = 0; i < _zoomBoards.Count; i++)
            {
                _zoomBoards[i].Turn(TurnBoard.TurnDirection.Vertical, true, ts);
            }
        }

        /// <summary>
        /// ターンオーバーボードを縮小表示する
        /// </summary>
        public void ZoomOutPlate()
        {
            if (!_zoom) return;

            var stories = new List<Storyboard>();

            for (int i = 0; i < _zoomBoards.Count; i++)
            {
                // Each board animates back to its home point from Window_Loaded, whose y is always
                // 0.
                var b_Zoom = ((Storyboard)Resources["zoomOut"]).Clone();
                ((DoubleAnimation)b_Zoom.Children[0]).To = _panelPos[_zoomIndex[i]].X;
                ((DoubleAnimation)b_Zoom.Children[1]).To = _panelPos[_zoomIndex[i]].Y;
                stories.Add(b_Zoom);
            }

            var storyHideOut = (Storyboard)Resources["platesHideOut"];
            storyHideOut.Begin();

            for (var i = 0; i < stories.Count; i++)
            {
                stories[i].Begin(_zoomBoards[i]);
            }

            // Resetting this state makes a second ZoomOutPlate or TurnOver a no-op. Z-orders
            // raised by the zoom stay until SetGroup resets them.
            _zoom = false;
            _zoomBoards.Clear();
            _zoomIndex = null;
        }

        /// <summary>
        /// グループを終了しプレートを閉じる
        /// </summary>
        public void GroupEnd()
        {
            var b_Out = (Storyboard)Resources["plateOut"];
            b_Out.Begin();
        }
    }
}
