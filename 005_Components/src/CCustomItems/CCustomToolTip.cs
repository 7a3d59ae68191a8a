using System;
using System.Windows.Forms;

namespace Components.CCustomItems
{
    public static class CCustomToolTip
    {
        //대신 쓰라고 instance 만들어 뒀다.
        private static ToolTip newtoolTip = new ToolTip();

        //Property Set
        private static int AUTOPOPUPDELAY = 3000;
        private static int INITIALDELAY = 1000;
        private static int RESHOWDELAY = 500;

        /* 기존 클래스에서는 property만 설정해줬는데,
        그러다 보니 새로 만들뜸마다 사용하기 전에 property를 손수 다 셋팅해줘야 했다.
        지금은 컨트롤과 ToolTipText을 인자로 받아서
        바로 컨트롤에 새로 만들어진 ToolTipText를 붙여주고 사용하게 만들었다.
        매 번 ToolTip을 만들지 않고 위에서 한 번만 만들어서 돌려 쓴다 */
        //for system settings
        public static void AttachToolTips(
            Control Mycontrol, string ToolTipText,
            int iAutoPopDelay, int iInitialDelay, int iReshowDelay)
        {
            ToolTipText = ToolTipText.Trim();

            if (iAutoPopDelay <= 0)
                iAutoPopDelay = AUTOPOPUPDELAY;
            if (iInitialDelay <= 0)
                iInitialDelay = INITIALDELAY;
            if (iReshowDelay <= 0)
                iReshowDelay = RESHOWDELAY;

            newtoolTip.AutoPopDelay = iAutoPopDelay;
            newtoolTip.InitialDelay = iInitialDelay;
            newtoolTip.ReshowDelay = iReshowDelay;
            newtoolTip.ShowAlways = true;

            newtoolTip.SetToolTip(Mycontrol, ToolTipText);
        }

        //basic settings static values
        public static void AttachToolTips(
            Control Mycontrol, string ToolTipText)
        {
            AttachToolTips(
                Mycontrol, ToolTipText,
                AUTOPOPUPDELAY,
                INITIALDELAY,
                RESHOWDELAY);
        }
    } //CCustomToolTip

} //namespace Components.CCustomItems
