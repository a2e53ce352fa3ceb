/*
 * Pairs an activity name, which starts empty rather than null, with a 64-bit size.
 */
namespace PRIDAZO.AlnoRo.BackupInfoLibrary
{
    public class MLWActivityInfoClass
    {
        public long ActivitySize;
        public string ActivityName = "";

        public MLWActivityInfoClass()
        {
        }
    }
}
