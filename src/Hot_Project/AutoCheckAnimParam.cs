/*
 * Runs the optional CheckDie2AnimParam first and waits for it to finish, then runs the inherited
 * recursive animation; when the field is null, only the base part runs.
 */
namespace Hot_Project
{
    using System.Collections;

    public class AutoCheckAnimParam : AnimParam4Recursion
    {
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (checkDie2AnimParam != null)
            {
                yield return checkDie2AnimParam.ExecuteAnim();
            }
           
            yield return base.ExecuteAnim();
        }


        public CheckDie2AnimParam checkDie2AnimParam;
    }
}
