/* Stand-in for the one kernel32.dll call Balloon Finder makes, SetThreadExecutionState. There is
   no Windows power manager here, so the state is only kept: the call returns the state that was
   in force before it, as the real one does. The program reaches this library through the dllmap
   in its App.config. */
static unsigned int execution_state = 0x80000000u; /* ES_CONTINUOUS */

unsigned int SetThreadExecutionState(unsigned int esFlags)
{
    unsigned int previous = execution_state;
    execution_state = esFlags;
    return previous;
}
