// SELVILOR.MuiBlazor: arrow, Home and End keys move focus among the enabled segments of a
// SegmentedButtonGroup; the direction of the arrows follows the group's dir.
const attached = new WeakMap();

function segments(group) {
    return [...group.querySelectorAll('[data-wf-mui-segment]')].filter(x => !x.disabled);
}

export function attach(element) {
    const group = element?.closest('[data-wf-mui-segment-group]');
    if (!group || attached.has(element)) return;
    const onKeyDown = (e) => {
        const items = segments(group);
        const index = items.indexOf(document.activeElement);
        if (index < 0 || e.altKey || e.ctrlKey || e.metaKey) return;
        const forward = getComputedStyle(group).direction === 'rtl' ? -1 : 1;
        const step = { ArrowRight: forward, ArrowDown: 1, ArrowLeft: -forward, ArrowUp: -1 }[e.key];
        let next;
        if (step) next = (index + step + items.length) % items.length;
        else if (e.key === 'Home') next = 0;
        else if (e.key === 'End') next = items.length - 1;
        else return;
        e.preventDefault();
        items[next].focus();
    };
    element.addEventListener('keydown', onKeyDown);
    attached.set(element, onKeyDown);
}

// The segments are looked up on each key, so buttons added or removed since the last render are
// seen; update only makes sure the group is attached.
export function update(element) {
    attach(element);
}

export function detach(element) {
    const onKeyDown = element && attached.get(element);
    if (!onKeyDown) return;
    element.removeEventListener('keydown', onKeyDown);
    attached.delete(element);
}
