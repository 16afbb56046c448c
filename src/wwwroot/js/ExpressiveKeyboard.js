// SELVILOR.MuiBlazor: keyboard support of FabMenu and Toolbar. The components move focus
// themselves; this keeps the keys they handle from scrolling the page and reports focus leaving.
const attached = new WeakMap();

function handledKeys(element) {
    switch (element.dataset.wfMuiKeyboard) {
        case 'menu': return element.dataset.wfMuiOpen === 'true'
            ? ['ArrowUp', 'ArrowDown', 'Home', 'End'] : ['ArrowUp', 'ArrowDown'];
        case 'vertical': return ['ArrowUp', 'ArrowDown', 'Home', 'End'];
        default: return ['ArrowLeft', 'ArrowRight', 'Home', 'End'];
    }
}

export function attach(element, receiver) {
    if (!element || attached.has(element)) return;
    const onKeyDown = (e) => {
        if (!e.altKey && !e.ctrlKey && !e.metaKey && handledKeys(element).includes(e.key)) e.preventDefault();
    };
    const onFocusOut = (e) => {
        if (receiver && !element.contains(e.relatedTarget)) receiver.invokeMethodAsync('OnCompositeFocusLeftAsync');
    };
    element.addEventListener('keydown', onKeyDown);
    element.addEventListener('focusout', onFocusOut);
    attached.set(element, { onKeyDown, onFocusOut });
}

export function detach(element) {
    const handlers = element && attached.get(element);
    if (!handlers) return;
    element.removeEventListener('keydown', handlers.onKeyDown);
    element.removeEventListener('focusout', handlers.onFocusOut);
    attached.delete(element);
}

export function isRtl(element) {
    return !!element && getComputedStyle(element).direction === 'rtl';
}
