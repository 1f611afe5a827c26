//CallBackContext
//모음(그룹)의 메쎄지를 헤야더 처리할경우 리용
/*
실례:
  CallBackContext context = new CallBackContext();
  EventCenter.Register("message1", context.doCallBack);
  EventCenter.Register("message2", context.doCallBack);//이런 상황에 그룹을 context를 리용해서 감시한다
  context.addAmount(2);//"message1", "message2" 2개 메쎄지를 감시
  context.Init((value) => {
    Debug.Log("message1 message2 모두 신청수신됨");
  }, this);//init설치 message1,message2 둘다 수신되면 회수
*/
namespace Hot_Project
{
    public class CallBackContext
    {
        public int waitAmount;
        public object callBackObj;
        public MsgCallback callBack;
        public delegate void MsgCallback(params object[] value);

        public virtual void Init(MsgCallback callBack, object callBackObj)
        {
            this.callBack = callBack;
            this.callBackObj = callBackObj;
        }

        public void addAmount(int amount = 1)
        {
            this.waitAmount += amount;
        }
        public void doCallBack()
        {
            // Each call counts one event down; the callback is queued only when the count lands
            // exactly on zero, so extra calls past zero never fire it again.
            this.waitAmount--;
            if (this.waitAmount == 0)
            {
                // Queued on the event helper rather than run here, so Init must have been called
                // before the count reaches zero.
                EventHelper.Instance.Do(this.executeCallBack);
            }
        }

        public virtual void executeCallBack()
        {
            // The stored context object is passed as the single argument.
            this.callBack(new object[] { this.callBackObj });
        }
    }
}
