/*
 * Keeps the solitaire score. Each method that reports a move first starts the game lazily, then
 * adds or deducts points, and deductions are clamped at zero. The first event after construction
 * or after Finished resets the score and draw count and asks the MainForm to start its timer.
 */
namespace solitaire {
    public class GameScore {
        private bool bGameStarted;
        private int num_draws;
        private int score;
        private MainForm form;

        public int Score {
            get { return score; }
        }
        /// <summary>
        /// The reset runs only once per game, so later events keep accumulating until Finished
        /// clears the flag.
        /// </summary>
        private void GameStarted() {
            if (!bGameStarted) {
                bGameStarted = true;
                score = 0;
                num_draws = 0;
                form.StartTimer();
            }
        }
        public GameScore(MainForm form) {
            bGameStarted = false;
            score = 0;
            num_draws = 0;
            this.form = form;
        }
        public void Finished() {
            bGameStarted = false;
        }
        public void Start() {
            GameStarted();
        }
        public void Duration(int seconds) {
            GameStarted();
            // Only exact multiples of 10 deduct: 20 costs 2 points, while 15 costs nothing.
            if (seconds > 0 && (seconds % 10) == 0) { // deduct every 10 seconds
                score -= 2;
                if (score < 0) {
                    score = 0;
                }
            }
        }
        public void CardTurned() {
            GameStarted();
            score += 5;
        }
        public void DrawToPlay() {
            GameStarted();
            score += 5;
        }
        public void PlayToDraw() {
            GameStarted();
            score -= 5;
            if (score < 0) {
                score = 0;
            }
        }
        public void SuitToPlay() {
            GameStarted();
            score -= 15;
            if (score < 0) {
                score = 0;
            }
        }
        public void CardToSuit() {
            GameStarted();
            score += 10;
        }
        public void FirstDraw() {
            GameStarted();
            num_draws++;
            // The first three draws are free; the fourth and every later draw cost 20.
            if (num_draws > 3) {
                score -= 20;
                if (score < 0) {
                    score = 0;
                }
            }
        }
        // the shorter the duration, the higher the bonus
        public void Bonus(int seconds) {
            // Does not start the game. For example, 360 seconds adds 1500 and 90 seconds adds
            // 6000.
            score += (int)((180.0 / seconds) * 3000.0);
        }
    }    
}
