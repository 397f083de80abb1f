/*
 * A Fungus flowchart command that ends the nearest preceding While loop. It scans back from its
 * own position for a While, then forward for the first End at that While's indent level, and
 * resumes just after that End. If no While is found, or that End comes before this command, it
 * simply continues to the next command.
 */
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Flow", 
                 "Break", 
                 "Force a loop to terminate immediately.")]

    [AddComponentMenu("")]

    public class Break : Command
    {
        public override void OnEnter()
        {
            int startIndex = -1;
            int nestingLevel = -1;
            // Example: commands [0 While indent 0, 1 If, 2 Break, 3 End indent 1, 4 End indent 0]
            // give startIndex 0 and nestingLevel 0. The End at 3 is skipped for its indent, the
            // one at 4 matches, and since 0 < 2 < 4, execution resumes at 5.
            for (int i = CommandIndex - 1; i >= 0; --i)
            {
                var whileCmd = ParentBlock.CommandList[i] as While;
                if (whileCmd != null)
                {
                    startIndex = i;
                    nestingLevel = whileCmd.IndentLevel;
                    break;
                }
            }

            if (startIndex == -1)
            {
                // Default behavior if no start command found
                Continue();
                return;
            }

            for (int i = startIndex + 1; i < ParentBlock.CommandList.Count; i++)
            {
                var command = ParentBlock.CommandList[i];
                var endCommand = command as End;
                if (endCommand != null && endCommand.IndentLevel == nestingLevel)
                {
                    if (CommandIndex > startIndex && CommandIndex < endCommand.CommandIndex)
                    {
                        Continue(endCommand.CommandIndex + 1);
                        return;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Default behavior if end command not found
            Continue();
        }

        public override Color GetButtonColor()
        {
            return new Color32(253, 253, 150, 255);
        }
    }
}
