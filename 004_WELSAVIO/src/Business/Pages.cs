/*
 * Builds each local page path by appending a file name to the Root prefix; callers reach the
 * instance methods through the shared Instance, while ModalDialog is static.
 */
namespace WELSAVIO.Business
{
    /// <summary>
    /// The client's local pages, as paths under the application folder.
    /// </summary>
    public class Pages
    {
        /// <summary>
        /// Starts and ends with a slash, so each method only appends a relative name such as
        /// simulation/login.html.
        /// </summary>
        private const string Root = "/Resource/Pages/";

        public static Pages Instance { get; } = new Pages();

        public static string ModalDialog() => Root + "modal-dialog.html";

        /// <summary>The first window; the exam is started from it and returns to it.</summary>
        public string Launcher() => Root + "index.html";

        /// <summary>
        /// The simulation pages all sit in the simulation folder under Root.
        /// </summary>
        public string SimulationLogin() => Root + "simulation/login.html";
        public string SimulationMain() => Root + "simulation/main.html";
        public string SimulationExit() => Root + "simulation/exit.html";
        public string SimulationScoringSum() => Root + "simulation/scoring-sum.html";
        public string SimulationFinish() => Root + "simulation/finish.html";
        public string SimulationChoice() => Root + "simulation/choice.html";
        public string SimulationChoiceFinish() => Root + "simulation/choice-finish.html";
        public string SimulationProgress() => Root + "simulation/progress.html";
        public string SimulationAnswerFileNotExistsTip() => Root + "simulation/answer-file-not-exists-tip.html";
        public string SimulationAppNotCloseTip() => Root + "simulation/app-not-close-tip.html";
        /// <summary>
        /// Unlike the simulation pages, this wrapper page sits directly under Root.
        /// </summary>
        public string NativeWindowWrapper() => Root + "native-window-wrapper.html";
    }
}
