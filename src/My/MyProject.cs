namespace My
{
    [System.CodeDom.Compiler.GeneratedCode("MyTemplate", "8.0.0.0")]
    internal static class MyProject
    {
        private static readonly MyComputer m_Computer = new MyComputer();
        private static readonly MyApplication m_Application = new MyApplication();

        internal static MyComputer Computer
        {
            [System.Diagnostics.DebuggerHidden]
            get { return m_Computer; }
        }

        internal static MyApplication Application
        {
            [System.Diagnostics.DebuggerHidden]
            get { return m_Application; }
        }
    }
}
