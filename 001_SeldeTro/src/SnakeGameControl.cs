using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class SnakeGameControl : UserControl
    {
        // Mã hóa hướng rắn
        public enum Direction
        {
            Up,
            Down,
            Left,
            Right
        }

        // Khai báo timer game
        private System.Windows.Forms.Timer gameTimer;

        // Khai báo đối tượng và trạng thái game
        private List<Point> snake;
        private Point food;
        private int score;
        private Direction direction;
        private Random random;
        private bool gameRunning;

        private int GRID_SIZE, gridWidth, gridHeight;

        // Brush và Font cho vẽ UI
        private SolidBrush snakeBrush;
        private SolidBrush foodBrush;
        private SolidBrush backgroundBrush;
        private Font scoreFont;
        private SolidBrush textBrush;
        private bool hasFocus;

        private System.ComponentModel.IContainer components;

        public SnakeGameControl()
        {
            InitializeComponent();
            InitializeGame();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.Black;
            Name = "SnakeGameControl";
            Size = new Size(300, 200);
            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer, brushes and font are created once in InitializeGame and are released only
            // here.
            if (disposing)
            {
                gameTimer?.Dispose();
                snakeBrush?.Dispose();
                foodBrush?.Dispose();
                backgroundBrush?.Dispose();
                textBrush?.Dispose();
                scoreFont?.Dispose();
            }
            base.Dispose(disposing);
        }

        // Xử lý khi mất focus
        private void SnakeGameControl_LostFocus(object sender, EventArgs e)
        {
            hasFocus = false;
            Invalidate();
        }

        private void SnakeGameControl_GotFocus(object sender, EventArgs e)
        {
            hasFocus = true;
            Invalidate();
        }

        // Khởi tạo trò chơi và tài nguyên
        private void InitializeGame()
        {
            // Set style để vẽ mượt, đúng logic
            SetStyle(ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.UserPaint |
                     ControlStyles.DoubleBuffer |
                     ControlStyles.ResizeRedraw, true);

            // Cell size in pixels, at least 10. At the 300x200 designer size this is min(12, 11) =
            // 11, but it is recalculated in StartNewGame before use.
            GRID_SIZE = Math.Max(10, Math.Min(Width / 25, Height / 18));

            // Khởi tạo brush và font 1 lần, không tạo lại mỗi frame
            snakeBrush = new SolidBrush(Color.Lime);
            foodBrush = new SolidBrush(Color.Red);
            backgroundBrush = new SolidBrush(Color.Black);
            textBrush = new SolidBrush(Color.White);
            scoreFont = new Font("Arial", 10, FontStyle.Bold);

            this.TabStop = true;
            random = new Random();

            gameTimer = new System.Windows.Forms.Timer();
            gameTimer.Interval = 150;
            gameTimer.Tick += GameTimer_Tick;

            // Gắn callback input và paint
            KeyDown += SnakeGameControl_KeyDown;
            MouseClick += SnakeGameControl_MouseClick;
            Paint += SnakeGameControl_Paint;
            Resize += SnakeGameControl_Resize;
            GotFocus += SnakeGameControl_GotFocus;
            LostFocus += SnakeGameControl_LostFocus;

            StartNewGame();
        }

        private void StartNewGame()
        {
            // Tự động tính kích thước grid phù hợp với control
            GRID_SIZE = Math.Max(10, Math.Min(Width / 25, Height / 18));
            // The grid keeps only whole cells, so any leftover pixels stay empty. At 300x200 with
            // 11-pixel cells this gives 27 by 18 cells.
            gridWidth = Width / GRID_SIZE;
            gridHeight = Height / GRID_SIZE;

            snake = new List<Point>();
            snake.Add(new Point(gridWidth / 2, gridHeight / 2));
            score = 0;
            direction = Direction.Right;
            gameRunning = true;
            GenerateFood();

            gameTimer.Start();
            Invalidate();
        }

        // Tính lại grid khi đổi kích thước
        private void SnakeGameControl_Resize(object sender, EventArgs e)
        {
            GRID_SIZE = Math.Max(10, Math.Min(Width / 25, Height / 18));
            gridWidth = Width / GRID_SIZE;
            gridHeight = Height / GRID_SIZE;
            // A resize while playing restarts the game and drops the score, because the old snake
            // and food may fall outside the new grid. After game over only the grid is
            // recalculated.
            if (gameRunning)
            {
                StartNewGame();
            }
        }

        // Sinh mồi ngẫu nhiên
        private void GenerateFood()
        {
            // Retries until the food lands on a cell the snake does not occupy. Each try picks
            // uniformly over the whole grid.
            if (snake.Count >= gridWidth * gridHeight) return;
            do
            {
                food = new Point(
                    random.Next(0, gridWidth),
                    random.Next(0, gridHeight)
                );
            } while (snake.Contains(food));
        }

        // Xử lý vẽ UI

        private void SnakeGameControl_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Background
            g.FillRectangle(backgroundBrush, 0, 0, Width, Height);

            if (snake != null)
            {
                // Vẽ rắn
                foreach (Point p in snake)
                {
                    // Each cell is drawn one pixel smaller than the grid step, which leaves a
                    // visible gap between segments.
                    g.FillRectangle(snakeBrush, p.X * GRID_SIZE, p.Y * GRID_SIZE, GRID_SIZE - 1, GRID_SIZE - 1);
                }
            }
            // Vẽ thức ăn
            g.FillRectangle(foodBrush, food.X * GRID_SIZE, food.Y * GRID_SIZE, GRID_SIZE - 1, GRID_SIZE - 1);

            // Hiển thị điểm hoặc màn hình game over
            string msg = $"Score: {score}";
            if (!gameRunning)
            {
                msg = "GHI DIEM TU DONG\nBAM TRỎ ĐÂY";
            }
            g.DrawString(msg, scoreFont, textBrush, 5, 5);

            // Vẽ viền khi control có focus
            if (hasFocus)
            {
                using (Pen focusPen = new Pen(Color.Yellow, 3))
                {
                    // Inset by one pixel and shrunk by three so the 3-pixel pen stays inside the
                    // control's bounds.
                    g.DrawRectangle(focusPen, 1, 1, Width - 3, Height - 3);
                }
            }
        }

        // Phím điều hướng được xử lý trước khi control mặc định dùng chúng
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Keys handled here never reach default processing such as focus navigation. Other
            // keys go through unchanged.
            if (HandleKeyPress(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Arrow keys turn the snake (never straight back onto itself); returns whether the key
        /// was one of them.
        /// </summary>
        private bool HandleKeyPress(Keys key)
        {
            Direction next;
            switch (key)
            {
                case Keys.Up: next = Direction.Up; break;
                case Keys.Down: next = Direction.Down; break;
                case Keys.Left: next = Direction.Left; break;
                case Keys.Right: next = Direction.Right; break;
                default: return false;
            }
            bool reverse = (direction == Direction.Up && next == Direction.Down) || (direction == Direction.Down && next == Direction.Up)
                || (direction == Direction.Left && next == Direction.Right) || (direction == Direction.Right && next == Direction.Left);
            if (gameRunning && !reverse)
                direction = next;
            return true;
        }

        // Xử lý input bàn phím
        private void SnakeGameControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (HandleKeyPress(e.KeyCode))
            {
                e.Handled = true;
            }
        }

        // Xử lý input chuột
        private void SnakeGameControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking takes focus so later key presses reach this control, and the yellow focus
            // border is drawn.
            Focus();
            Select();
            if (!gameRunning)
            {
                StartNewGame();
            }
        }

        // Logic chính game loop
        private void GameTimer_Tick(object sender, EventArgs e)
        {
            // A tick may still arrive after GameOver has stopped the timer, so the flag is checked
            // again here.
            if (!gameRunning) return;

            // Moving comes before checking, so the head may sit one cell outside the grid until
            // GameOver stops the timer. The paint step just draws that cell off-grid.
            MoveSnake();
            CheckCollision();
            Invalidate();
        }

        // Di chuyển rắn về trước
        private void MoveSnake()
        {
            Point head = snake[0];

            switch (direction)
            {
                case Direction.Up:
                    head.Y--;
                    break;
                case Direction.Down:
                    head.Y++;
                    break;
                case Direction.Left:
                    head.X--;
                    break;
                case Direction.Right:
                    head.X++;
                    break;
            }

            // The new head goes in before the tail is cut. Eating food keeps the tail, so the
            // snake grows by exactly one cell.
            snake.Insert(0, head);

            // Ăn mồi: tăng điểm, sinh mồi mới
            if (head == food)
            {
                // Each food is worth 10 points, so the score always equals 10 times the growth in
                // length.
                score += 10;
                GenerateFood();
            }
            else
            {
                // Không ăn mồi: đuôi cắt bỏ (giữ size)
                snake.RemoveAt(snake.Count - 1);
            }
        }

        // Kiểm tra va chạm, thua game nếu có
        private void CheckCollision()
        {
            Point head = snake[0];

            // Đụng tường
            if (head.X < 0 || head.X >= gridWidth ||
                head.Y < 0 || head.Y >= gridHeight)
            {
                GameOver();
                return;
            }

            // Đụng thân
            for (int i = 1; i < snake.Count; i++)
            {
                if (head == snake[i])
                {
                    GameOver();
                    return;
                }
            }
        }

        // Kết thúc trò chơi, dừng timer
        private void GameOver()
        {
            gameRunning = false;
            gameTimer.Stop();
            Invalidate();
        }
    }
}
