/*
 * Shows one element and then turns it over in 3D to show a second element. SetTurnControl paints
 * each element as a VisualBrush onto its own rectangle mesh, sized from the element's RenderSize.
 * It also sets the camera distance for each side. Turn sets the rotation axis and starts a
 * storyboard from the control's resources. With size adjustment, the turn runs in two halves, and
 * the camera moves to the back side's distance between them. Elements must already be laid out
 * before SetTurnControl, or their RenderSize is zero and the mesh and camera distance collapse.
 */
namespace TurnOver
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Media3D;

    /// <summary>
    /// TurnBoard.xaml の相互作用ロジック
    /// </summary>
    public partial class TurnBoard : UserControl
    {
        /// <summary>
        /// 回転方向
        /// </summary>
        public enum TurnDirection
        {
            /// <summary>
            /// X軸（横方向軸）を中心に回転
            /// </summary>
            Vertical,

            /// <summary>
            /// Y軸（縦方向軸）を中心に回転
            /// </summary>
            Horizontal
        }

        /// <summary>
        /// Camera Z distance for the back side, computed in SetTurnControl and used only when the
        /// second half of a size-adjusted turn starts.
        /// </summary>
        private double _backBoardZPos;
        /// <summary>
        /// Holds the full turn duration from the last Turn call, so the second-half handler can
        /// reuse half of it.
        /// </summary>
        private TimeSpan _turnTime;

        public TurnBoard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表と裏に表示するコントロールを設定する
        /// </summary>
        /// <param name="frontControl">表のコントロール</param>
        /// <param name="backControl">裏のコントロール</param>
        public void SetTurnControl(
            UIElement frontControl,
            UIElement backControl)
        {
            // Removing the running animation first lets the local Angle of 0 take effect;
            // otherwise a finished or running animation's value would override it.
            cameraRot.BeginAnimation(AxisAngleRotation3D.AngleProperty, null);
            cameraRot.Angle = 0.0;

            // 表
            if (frontControl != null)
            {
                DiffuseMaterial frontMaterial = new DiffuseMaterial(new VisualBrush(frontControl));
                GeometryModel3D frontGeometry = new GeometryModel3D();
                // Cloning gives each side its own mesh, so setting Positions does not change the
                // shared "rect" resource.
                MeshGeometry3D frontMesh = ((MeshGeometry3D)this.Resources["rect"]).Clone();
                Point3DCollection frontPoints = new Point3DCollection();
                // The corners are centered on the origin, in the order top-left, bottom-left,
                // bottom-right, top-right, so a 400 by 100 element spans x -200 to 200 and y -50
                // to 50.
                frontPoints.Add(new Point3D(-frontControl.RenderSize.Width / 2, frontControl.RenderSize.Height / 2, 0));
                frontPoints.Add(new Point3D(-frontControl.RenderSize.Width / 2, -frontControl.RenderSize.Height / 2, 0));
                frontPoints.Add(new Point3D(frontControl.RenderSize.Width / 2, -frontControl.RenderSize.Height / 2, 0));
                frontPoints.Add(new Point3D(frontControl.RenderSize.Width / 2, frontControl.RenderSize.Height / 2, 0));
                frontMesh.Positions = frontPoints;
                frontGeometry.Geometry = frontMesh;
                frontGeometry.Material = frontMaterial;
                this.frontBoard.Content = frontGeometry;

                // Distance is width divided by tan 22.5 degrees, which is about 0.4142. A 400-wide
                // front gives about 965.7, and a 1024-wide front about 2472.2.
                perCamera.Position = new Point3D(0, 0, frontControl.RenderSize.Width / Math.Tan(22.5 * Math.PI / 180));
            }
            else
            {
                this.frontBoard.Content = null;
                // With no front element, the front board is emptied and the camera is put at the
                // origin.
                perCamera.Position = new Point3D(0, 0, 0);
            }

            // 裏
            if (backControl != null)
            {
                GeometryModel3D backGeometry = new GeometryModel3D();
                DiffuseMaterial backMaterial = new DiffuseMaterial(new VisualBrush(backControl));
                MeshGeometry3D backMesh = ((MeshGeometry3D)this.Resources["rect"]).Clone();
                Point3DCollection backPoints = new Point3DCollection();
                backPoints.Add(new Point3D(-backControl.RenderSize.Width / 2, backControl.RenderSize.Height / 2, 0));
                backPoints.Add(new Point3D(-backControl.RenderSize.Width / 2, -backControl.RenderSize.Height / 2, 0));
                backPoints.Add(new Point3D(backControl.RenderSize.Width / 2, -backControl.RenderSize.Height / 2, 0));
                backPoints.Add(new Point3D(backControl.RenderSize.Width / 2, backControl.RenderSize.Height / 2, 0));
                backMesh.Positions = backPoints;
                backGeometry.Geometry = backMesh;
                backGeometry.Material = backMaterial;
                this.backBoard.Content = backGeometry;

                // Uses the same formula as the front, but the value is stored instead of applied,
                // so the camera stays on the front until the midpoint of a size-adjusted turn.
                _backBoardZPos = backControl.RenderSize.Width / Math.Tan(22.5 * Math.PI / 180);
            }
            else
            {
                this.backBoard.Content = null;
                _backBoardZPos = 0;
            }
        }

        /// <summary>
        /// 回転アニメーションを開始する
        /// </summary>
        /// <param name="direction">
        /// X軸か、Y軸か
        /// </param>
        /// <param name="sizeAdjust">
        /// ターンの表裏でサイズが違うか
        /// falseだと1回転。
        /// </param>
        public void Turn(TurnDirection direction, bool sizeAdjust)
        {
            // Uses a default of 800 ms for the whole turn, which is 400 ms per half when
            // sizeAdjust is true.
            Turn(direction, sizeAdjust, new TimeSpan(0, 0, 0, 0, 800));
        }

        /// <summary>
        /// 回転アニメーションを開始する
        /// </summary>
        /// <param name="direction">
        /// X軸か、Y軸か
        /// </param>
        /// <param name="sizeAdjust">
        /// ターンの表裏でサイズが違うか
        /// falseだと1回転。
        /// </param>
        /// <param name="turnTime">回転の時間</param>
        public void Turn(TurnDirection direction, bool sizeAdjust, TimeSpan turnTime)
        {
            Storyboard storyboard;

            switch (direction)
            {
                case TurnDirection.Vertical:
                    // The camera rotation and the board rotation always get the same axis;
                    // Vertical uses the X axis and Horizontal uses the Y axis.
                    cameraRot.Axis = new Vector3D(1, 0, 0);
                    turnAngle.Axis = new Vector3D(1, 0, 0);
                    break;
                case TurnDirection.Horizontal:
                    cameraRot.Axis = new Vector3D(0, 1, 0);
                    turnAngle.Axis = new Vector3D(0, 1, 0);
                    break;
            }

            _turnTime = turnTime;

            if (sizeAdjust)
            {
                // For a size-adjusted turn, each half lasts half of turnTime, truncated to whole
                // milliseconds; 801 ms gives two halves of 400 ms each.
                storyboard = (Storyboard)this.Resources["turnAnimeHalf1"];
                ((DoubleAnimation)storyboard.Children[0]).Duration = new TimeSpan(0, 0, 0, 0, (int)(_turnTime.TotalMilliseconds / 2));
            }
            else
            {
                // Without size adjustment, a single storyboard runs for the whole turnTime, and
                // the camera distance never changes.
                storyboard = (Storyboard)this.Resources["turnAnime"];
                ((DoubleAnimation)storyboard.Children[0]).Duration = _turnTime;
            }

            storyboard.Begin();
        }

        private void turnAnimeHalf1_Completed(object sender, EventArgs e)
        {
            // Moves the camera to the back side's distance, then starts the second half with the
            // same halved duration as the first.
            this.perCamera.Position = new Point3D(0, 0, _backBoardZPos);

            Storyboard st = (Storyboard)this.Resources["turnAnimeHalf2"];
            ((DoubleAnimation)st.Children[0]).Duration = new TimeSpan(0, 0, 0, 0, (int)(_turnTime.TotalMilliseconds / 2));

            st.Begin();
        }

        private void turnAnimeHalf2_Completed(object sender, EventArgs e)
        {
            // The sender is the storyboard's clock group; its Timeline leads back to the
            // storyboard, which is then removed so its animations stop applying to their targets.
            ClockGroup cg = (ClockGroup)sender;
            Storyboard sb = (Storyboard)cg.Timeline;

            sb.Remove();
        }
    }
}
