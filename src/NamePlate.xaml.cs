/*
 * Shows one player's name, school, grade and rank on a plate. Four dependency properties hold
 * these values so they can be set or bound from outside. Each property has a change callback that
 * copies the new value into a named text element in the XAML. The rank callback also chooses the
 * frame's stroke from the rank range. Two read-only properties expose the rank and name grids so
 * other code can place or animate them separately.
 */
namespace TurnOver
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// NamePlate.xaml の相互作用ロジック
    /// </summary>
    public partial class NamePlate : UserControl
    {
        /// <summary>
        /// DisplayNameプロパティの依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty DisplayNameProperty =
            DependencyProperty.Register
                ("DisplayName", typeof(string), typeof(NamePlate),
                    new FrameworkPropertyMetadata(string.Empty,
                        new PropertyChangedCallback(DisplayNameChanged)));

        /// <summary>
        /// SchoolNameプロパティの依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty SchoolNameProperty =
            DependencyProperty.Register
                ("SchoolName", typeof(string), typeof(NamePlate),
                    new FrameworkPropertyMetadata(string.Empty,
                        new PropertyChangedCallback(SchoolNameChanged)));

        /// <summary>
        /// Gradeプロパティの依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty GradeProperty =
            DependencyProperty.Register
                ("Grade", typeof(string), typeof(NamePlate),
                    new FrameworkPropertyMetadata(string.Empty,
                        new PropertyChangedCallback(GradeChanged)));

        /// <summary>
        /// Rankプロパティの依存関係プロパティ
        /// </summary>
        public static readonly DependencyProperty RankProperty =
            DependencyProperty.Register
                ("Rank", typeof(int), typeof(NamePlate),
                    new FrameworkPropertyMetadata(0,
                        new PropertyChangedCallback(RankChanged)));

        /// <summary>
        /// WPF runs a change callback only when the value actually changes. The three empty strings
        /// equal their registered defaults, so no callback runs for them. Rank 1 differs from its
        /// default of 0, so RankChanged runs here and the plate starts with an ordinal and the gold
        /// frame.
        /// </summary>
        public NamePlate()
        {
            InitializeComponent();

            this.DisplayName = string.Empty;
            this.SchoolName = string.Empty;
            this.Grade = string.Empty;
            this.Rank = 1;
        }

        /// <summary>
        /// 順位コントロールのGridを取得
        /// </summary>
        public Grid RankGrid
        {
            // Gives code outside the control direct access to the rank area inside the plate.
            get { return this.rankGrid; }
        }

        /// <summary>
        /// 名前コントロールのGridを取得
        /// </summary>
        public Grid NameGrid
        {
            // Gives code outside the control direct access to the name area inside the plate.
            get { return this.nameGrid; }
        }

        /// <summary>
        /// 名前メンバ
        /// </summary>
        public string DisplayName
        {
            get { return (string)GetValue(DisplayNameProperty); }
            set { SetValue(DisplayNameProperty, value); }
        }

        /// <summary>
        /// 所属メンバ
        /// </summary>
        public string SchoolName
        {
            get { return (string)GetValue(SchoolNameProperty); }
            set { SetValue(SchoolNameProperty, value); }
        }

        /// <summary>
        /// 学年メンバ
        /// </summary>
        public string Grade
        {
            get { return (string)GetValue(GradeProperty); }
            set { SetValue(GradeProperty, value); }
        }

        /// <summary>
        /// 順位メンバ
        /// </summary>
        public int Rank
        {
            get { return (int)GetValue(RankProperty); }
            set { SetValue(RankProperty, value); }
        }

        /// <summary>
        /// 名前メンバ変更時のコールバック
        /// </summary>
        /// <param name="obj">
        /// DependencyObject
        /// </param>
        /// <param name="e">
        /// DependencyPropertyChangedEventArgs
        /// </param>
        protected static void DisplayNameChanged(
            DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if the callback is attached to anything other than a NamePlate, but
            // registration limits it to this type.
            NamePlate plate = (NamePlate)obj;
            // The "as" conversion makes a null value show as empty text instead of failing the
            // branch test.
            string text = e.NewValue as string;
            if (!string.IsNullOrEmpty(text))
            {
                plate.playerNameText.Text = text;
            }
            else
            {
                plate.playerNameText.Text = string.Empty;
            }
        }

        /// <summary>
        /// 所属メンバ変更時のコールバック
        /// </summary>
        /// <param name="obj">
        /// DependencyObject
        /// </param>
        /// <param name="e">
        /// DependencyPropertyChangedEventArgs
        /// </param>
        protected static void SchoolNameChanged(
            DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            NamePlate plate = (NamePlate)obj;
            // Unlike DisplayName, the value is cast and written directly, with no separate branch
            // for null or empty text.
            plate.schoolNameText.Text = (string)e.NewValue;
        }

        /// <summary>
        /// 学年メンバ変更時のコールバック
        /// </summary>
        /// <param name="obj">
        /// DependencyObject
        /// </param>
        /// <param name="e">
        /// DependencyPropertyChangedEventArgs
        /// </param>
        protected static void GradeChanged(
            DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            NamePlate plate = (NamePlate)obj;
            // Same direct copy as SchoolName; the grade text is shown exactly as given.
            plate.gradeText.Text = (string)e.NewValue;
        }

        /// <summary>
        /// 順位メンバ変更時のコールバック
        /// </summary>
        /// <param name="obj">
        /// DependencyObject
        /// </param>
        /// <param name="e">
        /// DependencyPropertyChangedEventArgs
        /// </param>
        protected static void RankChanged(
            DependencyObject obj,
            DependencyPropertyChangedEventArgs e)
        {
            NamePlate plate = (NamePlate)obj;
            int rank = (int)e.NewValue;
            // Ranks of 1 or more become ordinal text through the ToOrdinal extension. Zero or a
            // negative value shows "CON" instead.
            if (rank >= 1)
            {
                plate.rankText.Text = rank.ToOrdinal();
            }
            else
            {
                plate.rankText.Text = "CON";
            }

            // The frame colour depends on the rank: 1 is gold, 2 to 4 silver, 5 to 12 red, 13 to
            // 24 blue and 25 to 48 green. For example, rank 7 gets a red frame. Rank 0, negative
            // ranks and ranks above 48 fall through to gray, so a "CON" plate is always gray.
            if (rank == 1)
            {
                // The gold and silver brushes come from the control's own resources and are cast
                // to LinearGradientBrush, so those resource entries must keep that type.
                plate.frameRect.Stroke = (LinearGradientBrush)plate.Resources["goldPlateBrush"];
            }
            else if (rank >= 2 && rank <= 4)
            {
                plate.frameRect.Stroke = (LinearGradientBrush)plate.Resources["silverPlateBrush"];
            }
            else if (rank >= 5 && rank <= 12)
            {
                plate.frameRect.Stroke = Brushes.Red;
            }
            else if (rank >= 13 && rank <= 24)
            {
                plate.frameRect.Stroke = Brushes.Blue;
            }
            else if (rank >= 25 && rank <= 48)
            {
                plate.frameRect.Stroke = Brushes.Green;
            }
            else
            {
                plate.frameRect.Stroke = Brushes.Gray;
            }
        }
    }
}
