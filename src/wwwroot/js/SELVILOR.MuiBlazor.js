// SELVILOR.MuiBlazor: the global functions the library's components and services call through
// IJSRuntime. Link it after Blazor's script.
(() => {
    const darkQuery = window.matchMedia('(prefers-color-scheme: dark)');
    let darkListener = null;

    // Theme: the system's colour preference, and a watcher that reports its changes.
    window.darkModeChange = () => darkQuery.matches;
    window.registerWatcher = (ref) => {
        window.disposeWatcher();
        darkListener = (e) => ref.invokeMethodAsync('PreferenceChanged', e.matches);
        darkQuery.addEventListener('change', darkListener);
    };
    window.disposeWatcher = () => {
        if (darkListener) darkQuery.removeEventListener('change', darkListener);
        darkListener = null;
    };

    // AppBar: marks the top bar while the page is scrolled.
    let scrollListener = null;
    window.registerScrollWatcher = () => {
        window.disposeScrollWatcher();
        scrollListener = () => document.getElementById('appBar-top')
            ?.classList.toggle('wf-mui-appBar-scrolled', window.scrollY > 0);
        window.addEventListener('scroll', scrollListener, { passive: true });
        scrollListener();
    };
    window.disposeScrollWatcher = () => {
        if (scrollListener) window.removeEventListener('scroll', scrollListener);
        scrollListener = null;
    };

    // Focus traps: Tab and Shift+Tab stay inside the element; focus may return on release.
    const traps = new Map();
    const focusable = 'a[href], button:not([disabled]), input:not([disabled]), select:not([disabled]), textarea:not([disabled]), [tabindex]:not([tabindex="-1"])';
    window.initializeFocusTrap = (trapId, elementId, returnFocus) => {
        const element = document.getElementById(elementId);
        if (!element) return;
        const onKeyDown = (e) => {
            if (e.key !== 'Tab') return;
            const items = [...element.querySelectorAll(focusable)].filter(x => x.offsetParent !== null);
            if (items.length === 0) { e.preventDefault(); element.focus(); return; }
            const first = items[0], last = items[items.length - 1];
            if (e.shiftKey && (document.activeElement === first || document.activeElement === element)) {
                e.preventDefault(); last.focus();
            } else if (!e.shiftKey && document.activeElement === last) {
                e.preventDefault(); first.focus();
            }
        };
        element.addEventListener('keydown', onKeyDown);
        traps.set(trapId, { element, onKeyDown, returnFocus, previous: document.activeElement });
        element.focus();
    };
    window.disposeFocusTrap = (trapId) => {
        const trap = traps.get(trapId);
        if (!trap) return;
        traps.delete(trapId);
        trap.element.removeEventListener('keydown', trap.onKeyDown);
        if (trap.returnFocus && trap.previous && document.contains(trap.previous)) trap.previous.focus();
    };
    window.isFocusTrapActive = (trapId) => traps.has(trapId);

    // Native modal dialogs (SearchView).
    const modalOpeners = new Map();
    window.wfMuiShowModal = (id) => {
        const dialog = document.getElementById(id);
        if (!dialog || dialog.open) return;
        modalOpeners.set(id, document.activeElement);
        dialog.showModal();
    };
    window.wfMuiCloseModal = (id, returnFocus) => {
        const dialog = document.getElementById(id);
        if (dialog?.open) dialog.close();
        const opener = modalOpeners.get(id);
        modalOpeners.delete(id);
        if (returnFocus && opener && document.contains(opener)) opener.focus();
    };

    // Carousel: one visible width in the direction given (-1 back, 1 forward).
    window.wfMuiCarouselScroll = (trackId, direction) => {
        const track = document.getElementById(trackId);
        track?.scrollBy({ left: direction * track.clientWidth, behavior: 'smooth' });
    };

    // Window width, reported to WindowResizeService.
    let resizeListener = null;
    window.addResizeListener = (ref) => {
        window.removeResizeListener();
        resizeListener = () => ref.invokeMethodAsync('ViewPortWidthChanged', window.innerWidth);
        window.addEventListener('resize', resizeListener);
    };
    window.getCurrentWindowWidth = () => window.innerWidth;
    window.removeResizeListener = () => {
        if (resizeListener) window.removeEventListener('resize', resizeListener);
        resizeListener = null;
    };

    // Select: brings the highlighted item into view.
    window.scrollIntoView = (testId) => {
        document.querySelector(`[data-testid="${CSS.escape(testId)}"]`)?.scrollIntoView({ block: 'nearest' });
    };
})();
