namespace Tellenor.Entity.Enums
{
    public enum TabScreen { QuickConnect, ReferAFriend, MemberLinkScreen }

    public enum UpdateType { NoUpdate, Available, Error }
}
