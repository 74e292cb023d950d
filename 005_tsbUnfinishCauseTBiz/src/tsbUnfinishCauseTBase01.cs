/*
 * Forwards a year to a newly created tsbUnfinishCauseT01 and returns its getSystemNo result
 * unchanged.
 */
using tsbUnfinishCauseT.DAT;

namespace tsbUnfinishCauseT.Biz
{
    public class tsbUnfinishCauseTBase01
    {
        public int getSystemNo(int tmpDefault_Year) {
            // A new instance is created on every call, never kept in a field.
            tsbUnfinishCauseT01 tsb = new tsbUnfinishCauseT01();
            return tsb.getSystemNo(tmpDefault_Year);
        }
    }
}
