// Stand-in for the Fungus flowchart package (Command, Block, While, End, CommandInfoAttribute),
// written from what src/Fungus calls: a Block runs its CommandList in order, one command a frame,
// each command's OnEnter ending with Continue() to the next or Continue(i) to index i. A While
// always enters; its End goes back to it. It leaves out the editor, variables and conditions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class CommandInfoAttribute : Attribute
    {
        public CommandInfoAttribute(string category, string commandName, string helpText) { }
    }

    public class Command : MonoBehaviour
    {
        public int CommandIndex;
        public int IndentLevel;
        public Block ParentBlock;

        public virtual void OnEnter() => Continue();
        public void Continue() => Continue(CommandIndex + 1);
        public void Continue(int nextCommandIndex) => ParentBlock.next = nextCommandIndex;
        public virtual Color GetButtonColor() => Color.white;
    }

    public class While : Command { }

    public class End : Command
    {
        public override void OnEnter()
        {
            for (int i = CommandIndex - 1; i >= 0; --i)
            {
                if (ParentBlock.CommandList[i] is While && ParentBlock.CommandList[i].IndentLevel == IndentLevel)
                {
                    Continue(i);
                    return;
                }
            }
            Continue();
        }
    }

    public class Block : MonoBehaviour
    {
        public List<Command> CommandList = new List<Command>();
        internal int next = -1;

        public void Execute()
        {
            for (int i = 0; i < CommandList.Count; i++)
            {
                CommandList[i].CommandIndex = i;
                CommandList[i].ParentBlock = this;
            }
            next = 0;
        }

        void Update()
        {
            if (next >= 0 && next < CommandList.Count)
            {
                Command command = CommandList[next];
                next = -1;
                command.OnEnter();
            }
        }
    }
}
