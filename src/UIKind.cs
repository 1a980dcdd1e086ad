public enum UIKind
{
    InGameMenu, CallReview, Dialogue, Narration, StageStart, Tutorial, Loading, StageSelect, MainMenu, GetGimmick, HintBtn, Fade, NextScene, Collection
}
