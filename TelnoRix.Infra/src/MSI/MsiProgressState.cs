/*
 * The progress of one Windows Installer run, kept from the installer's progress messages ("1: n 2: n 3: n 4: n")
 * as the installer documents them: a reset gives the total ticks and direction, action info the ticks that each
 * ActionData message moves, a report the ticks moved, and an addition grows the total.
 */
namespace TelnoRix.MSI
{
    internal class MsiProgressState
    {
        public int Total { get; private set; }
        public int Completed { get; private set; }
        public bool Forward { get; private set; } = true;
        public bool ScriptInProgress { get; private set; }

        private bool enableActionData;
        private int step;

        /// <summary>
        /// One ActionData message: moves the progress by the step that the last action info gave, if it asked for that.
        /// </summary>
        public void DoActionDataProgress()
        {
            if (enableActionData)
            {
                Move(step);
            }
        }

        /// <summary>
        /// One Progress message; answers IDOK, or 0 (not handled) for a message without fields.
        /// </summary>
        public int HandleMessage(string message)
        {
            var fields = ParseFields(message);
            if (!fields.TryGetValue(1, out var kind))
            {
                return 0;
            }

            switch (kind)
            {
                case 0: // reset: 2 total ticks, 3 direction (0 forward), 4 script in progress
                    Total = fields.GetValueOrDefault(2);
                    Forward = fields.GetValueOrDefault(3) == 0;
                    Completed = Forward ? 0 : Total;
                    ScriptInProgress = fields.GetValueOrDefault(4) == 1;
                    break;
                case 1: // action info: 2 ticks per ActionData message, 3 whether ActionData moves the progress
                    step = fields.GetValueOrDefault(2);
                    enableActionData = fields.GetValueOrDefault(3) == 1;
                    break;
                case 2: // report: 2 ticks moved
                    if (Total != 0)
                    {
                        Move(fields.GetValueOrDefault(2));
                    }
                    break;
                case 3: // add 2 ticks to the total
                    Total += fields.GetValueOrDefault(2);
                    break;
            }
            return (int)MsiProgressResult.IDOK;
        }

        private void Move(int ticks)
        {
            Completed = Math.Clamp(Forward ? Completed + ticks : Completed - ticks, 0, Math.Max(Total, 0));
        }

        private static Dictionary<int, int> ParseFields(string message)
        {
            var fields = new Dictionary<int, int>();
            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(message ?? "", @"(\d+):\s*(-?\d+)"))
            {
                fields[int.Parse(match.Groups[1].Value)] = int.Parse(match.Groups[2].Value);
            }
            return fields;
        }
    }
}
