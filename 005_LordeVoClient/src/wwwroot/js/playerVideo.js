// The player pages' video module, on a plain HTML5 <video> element found by its id.

const endedHandlers = new Map();

function applyOptions(video, playbackRate, volume, muted) {
    video.playbackRate = playbackRate;
    video.volume = Math.min(1, Math.max(0, volume));
    video.muted = muted;
}

// Points the element at the stream (an empty url unloads it) and reports the end of playback to
// the page's HandlePlaybackEndedAsync.
export function syncVideoPlayer(elementId, streamUrl, mimeType, dotNetReference, playbackRate, volume, muted) {
    const video = document.getElementById(elementId);
    if (!video) {
        return;
    }

    const previous = endedHandlers.get(elementId);
    if (previous && previous.video !== video) {
        previous.video.removeEventListener('ended', previous.handler);
        endedHandlers.delete(elementId);
    }

    if (!endedHandlers.has(elementId) && dotNetReference) {
        const handler = () => dotNetReference.invokeMethodAsync('HandlePlaybackEndedAsync');
        video.addEventListener('ended', handler);
        endedHandlers.set(elementId, { video, handler });
    }

    video.querySelectorAll('source').forEach(source => source.remove());
    if (!streamUrl) {
        video.pause();
        video.removeAttribute('src');
        video.load();
        return;
    }

    const source = document.createElement('source');
    source.src = streamUrl;
    if (mimeType) {
        source.type = mimeType;
    }

    video.removeAttribute('src');
    video.appendChild(source);
    video.load();
    applyOptions(video, playbackRate, volume, muted);
}

export function seekVideoPlayer(elementId, secondsDelta) {
    const video = document.getElementById(elementId);
    if (!video) {
        return;
    }

    const end = Number.isFinite(video.duration) ? video.duration : Number.MAX_VALUE;
    video.currentTime = Math.min(end, Math.max(0, video.currentTime + secondsDelta));
}

export function setPlaybackOptions(elementId, playbackRate, volume, muted) {
    const video = document.getElementById(elementId);
    if (video) {
        applyOptions(video, playbackRate, volume, muted);
    }
}

export function disposeVideoPlayer(elementId) {
    const entry = endedHandlers.get(elementId);
    if (entry) {
        entry.video.removeEventListener('ended', entry.handler);
        endedHandlers.delete(elementId);
    }

    const video = document.getElementById(elementId);
    if (video) {
        video.pause();
        video.removeAttribute('src');
        video.querySelectorAll('source').forEach(source => source.remove());
        video.load();
    }
}

// Lets the browser fetch the url as a download, with its cookies, without leaving the page.
export function startDownload(url) {
    const link = document.createElement('a');
    link.href = url;
    link.download = '';
    link.rel = 'noopener';
    link.style.display = 'none';
    document.body.appendChild(link);
    link.click();
    link.remove();
}
